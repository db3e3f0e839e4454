namespace Rennetix.Services
{
    /// <summary>
    /// Phase shift in degrees
    /// </summary>
    public interface IPhaseShift : IValue
    {
        /// <summary>
        /// A settable double, while IPhi.Degree is a read-only float.
        /// </summary>
        double Degree { get; set; }
    }
}
