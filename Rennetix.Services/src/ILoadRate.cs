namespace Rennetix.Services
{
    /// <summary>
    /// Load rate in percent
    /// </summary>
    public interface ILoadRate : IValue
    {
        /// <summary>
        /// Settable double; the type enforces no 0–100 bound.
        /// </summary>
        double Percentage { get; set; }
    }
}
