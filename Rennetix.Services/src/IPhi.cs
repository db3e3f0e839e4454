namespace Rennetix.Services
{
    /// <summary>
    /// Phi angle in degrees
    /// </summary>
    public interface IPhi : IValue
    {
        /// <summary>
        /// A read-only float, unlike the settable double in IPhaseShift.
        /// </summary>
        float Degree { get; }
    }
}
