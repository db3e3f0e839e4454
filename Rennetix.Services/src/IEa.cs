/*
 * Exposes an active energy reading as whole Wh and as kWh, together with a maximum Wh value.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Active energy
    /// </summary>
    public interface IEa : IE, IValue
    {
        ulong MaxWhValue { get; }

        double kWh { get; }

        ulong Wh { get; }
    }
}
