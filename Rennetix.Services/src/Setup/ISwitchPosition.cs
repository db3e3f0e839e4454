namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch position
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchPosition : ICfgSectionControl
    {
        /// <summary>
        /// Position status
        /// </summary>
        SwitchPosition CurrentPosition { get; set; }
    }
}
