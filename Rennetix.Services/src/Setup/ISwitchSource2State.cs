namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the switch Source2 state
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchSource2State : ICfgSectionControl
    {
        /// <summary>
        /// Source2 status
        /// </summary>
        SwitchSourceState Source2State { get; set; }

        /// <summary>
        /// Gets or sets the real time state.
        /// </summary>
        SwitchSourceRealTimeState RealTimeState { get; set; }
    }
}
