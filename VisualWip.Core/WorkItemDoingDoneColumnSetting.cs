/*
 * Another dual-query settings type; both queries come from the base.
 */
namespace VisualWip.Core
{
    public class WorkItemDoingDoneColumnSetting : WorkItemDualQueryColumnSettingBase
    {
    }
}
