/*
 * Exposes a reactive energy reading as whole Varh and as kVarh, together with a maximum Varh
 * value.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Reactive energy
    /// </summary>
    public interface IEr : IE, IValue
    {
        ulong MaxVarhValue { get; }

        double kVarh { get; }

        ulong Varh { get; }
    }
}
