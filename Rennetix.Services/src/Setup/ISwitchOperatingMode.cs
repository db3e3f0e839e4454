namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch operating mode
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchOperatingMode : ICfgSectionControl
    {
        /// <summary>
        /// Operating mode status
        /// </summary>
        SwitchOperatingMode CurrentOperatingMode { get; set; }
    }
}
