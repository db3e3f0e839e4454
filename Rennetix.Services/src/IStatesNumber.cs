namespace Rennetix.Services
{
    /// <summary>
    /// Number of states
    /// </summary>
    public interface IStatesNumber : IValue
    {
        /// <summary>
        /// Settable; the type does not exclude zero or negative counts.
        /// </summary>
        int StatesNumber { get; set; }
    }
}
