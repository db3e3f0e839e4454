namespace Rennetix.Services
{
    /// <summary>
    /// Ampere-hour value
    /// </summary>
    public interface IAh : IValue
    {
        /// <summary>
        /// Settable double; the type puts no lower or upper bound on it.
        /// </summary>
        double Ah { get; set; }
    }
}
