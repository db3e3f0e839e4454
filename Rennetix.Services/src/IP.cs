namespace Rennetix.Services
{
    /// <summary>
    /// Active power
    /// </summary>
    public interface IP : IPower, IValue
    {
        /// <summary>
        /// Watts is settable but kWatts is read-only, so writes go through Watts.
        /// </summary>
        double Watts { get; set; }

        double kWatts { get; }
    }
}
