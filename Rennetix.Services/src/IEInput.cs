namespace Rennetix.Services
{
    /// <summary>
    /// Energy of an input
    /// </summary>
    public interface IEInput : IValue
    {
        /// <summary>
        /// A float keeps about seven significant digits, so large energy totals lose resolution.
        /// </summary>
        float Energy { get; }
    }
}
