/*
 * A dual-query settings type with no members of its own.
 */
namespace VisualWip.Core
{
    public class WorkItemDoingColumnSetting : WorkItemDualQueryColumnSettingBase
    {
    }
}
