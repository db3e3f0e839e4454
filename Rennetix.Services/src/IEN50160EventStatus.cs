namespace Rennetix.Services
{
    /// <summary>
    /// Status of an EN50160 event
    /// </summary>
    public interface IEN50160EventStatus : IValue
    {
        /// <summary>
        /// A default-valued status reads as Unactive, the member with value 0.
        /// </summary>
        EN50160EventStatus EventStatus { get; }
    }
}
