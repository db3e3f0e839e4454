namespace Rennetix.Services
{
    /// <summary>
    /// Availability of an I/O state
    /// </summary>
    public interface IStateAvailable : IValue, IInput
    {
        /// <summary>
        /// IONumber is settable while IsAvailable is read-only.
        /// </summary>
        int IONumber { get; set; }

        bool IsAvailable { get; }
    }
}
