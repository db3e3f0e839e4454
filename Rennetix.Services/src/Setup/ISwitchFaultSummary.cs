namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch fault summary
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchFaultSummary : ICfgSectionControl
    {
        /// <summary>
        /// Command and alarm status
        /// </summary>
        SwitchFaultSummary FaultSummary { get; set; }
    }
}
