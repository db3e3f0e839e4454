namespace Rennetix.Services
{
    /// <summary>
    /// On/off state
    /// </summary>
    public interface IOnOff : IValue
    {
        /// <summary>
        /// Read-only; the state cannot be switched through this contract.
        /// </summary>
        bool IsOn { get; }
    }
}
