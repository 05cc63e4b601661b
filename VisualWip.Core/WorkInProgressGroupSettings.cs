namespace VisualWip.Core
{
    /// <summary>
    /// Settings of a frame that groups columns under one header.
    /// </summary>
    public class WorkInProgressGroupSettings : Settings
    {
    }
}
