namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch priority
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchPriority : ICfgSectionControl
    {
        /// <summary>
        /// Priority status
        /// </summary>
        SwitchPriority CurrentPriority { get; set; }
    }
}
