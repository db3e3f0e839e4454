namespace Rennetix.Services
{
    /// <summary>
    /// Count
    /// </summary>
    public interface ICount
    {
        /// <summary>
        /// Read-only int; unlike most contracts here, this is not an IValue.
        /// </summary>
        int Count { get; }
    }
}
