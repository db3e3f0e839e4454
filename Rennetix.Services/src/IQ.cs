namespace Rennetix.Services
{
    /// <summary>
    /// Reactive power
    /// </summary>
    public interface IQ : IPower, IValue
    {
        /// <summary>
        /// var is a contextual keyword and valid as a member name; kvar is read-only while var is
        /// settable.
        /// </summary>
        double kvar { get; }

        double var { get; set; }
    }
}
