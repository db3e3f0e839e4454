namespace Rennetix.Services
{
    /// <summary>
    /// Error in percent
    /// </summary>
    public interface IError : IValue
    {
        /// <summary>
        /// Float percentage; the type enforces no range.
        /// </summary>
        float Percentage { get; }
    }
}
