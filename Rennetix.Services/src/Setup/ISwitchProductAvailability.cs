namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch production availability
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchProductAvailability : ICfgSectionControl
    {
        /// <summary>
        /// Production availability status
        /// </summary>
        SwitchProductAvailability ProductAvailability { get; set; }
    }
}
