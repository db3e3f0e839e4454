namespace Rennetix.Services
{
    /// <summary>
    /// Initial state of an output
    /// </summary>
    public interface IInitialOutputState : IValue, ICfg
    {
        /// <summary>
        /// InitialOutputState and Reset are independent flags.
        /// </summary>
        bool InitialOutputState { get; set; }

        bool Reset { get; set; }
    }
}
