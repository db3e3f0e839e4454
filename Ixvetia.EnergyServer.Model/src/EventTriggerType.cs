namespace Ixvetia.EnergyServer.Model
{
    /// <summary>
    /// List of trigger type
    /// </summary>
    public enum EventTriggerType : int
    {
        /// <summary>
        /// No event configuration
        /// </summary>
        None = 0,

        /// <summary>
        /// All input activation
        /// </summary>
        All = 1,

        /// <summary>
        /// Rising edge
        /// </summary>
        RisingEdge = 2,

        /// <summary>
        /// Falling edge
        /// </summary>
        Falling = 3,
    }

}
