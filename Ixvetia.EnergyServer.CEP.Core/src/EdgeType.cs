namespace Ixvetia.EnergyServer.CEP.Core
{
    /// <summary>
    /// Start is the first value, so it is the default for an unset edge.
    /// </summary>
    public enum EdgeType
    {
        /// <summary>
        /// Indicate that this event mark the beginning of the condition.
        /// </summary>
        Start,

        /// <summary>
        /// Indicate that this event mark the end of the condition.
        /// </summary>
        End
    }
}
