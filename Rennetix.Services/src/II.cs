/*
 * Exposes a get-only current reading through two doubles, Amps and MilliAmps.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Current
    /// </summary>
    public interface II : IValue
    {
        double Amps { get; }

        double MilliAmps { get; }
    }
}
