/*
 * A dual-query settings type; it adds nothing to the base class.
 */
namespace VisualWip.Core
{
    public class WorkItemDoneColumnSetting : WorkItemDualQueryColumnSettingBase
    {
    }
}
