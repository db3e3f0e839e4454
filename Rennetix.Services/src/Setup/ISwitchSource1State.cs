namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch Source1 state
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchSource1State : ICfgSectionControl
    {
        /// <summary>
        /// Source1 status
        /// </summary>
        SwitchSourceState Source1State { get; set; }
    }
}
