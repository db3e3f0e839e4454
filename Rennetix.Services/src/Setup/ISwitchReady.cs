namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch is product ready status
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchReady : ICfgSectionControl
    {
        /// <summary>
        /// Production ready status
        /// </summary>
        SwitchProductAvailability ProductReady { get; set; }
    }
}
