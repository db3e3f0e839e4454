/*
 * Exposes an apparent energy reading as whole VAh and as kVAh, together with a maximum VAh value.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Apparent energy
    /// </summary>
    public interface IEs : IE, IValue
    {
        ulong MaxVAhValue { get; }

        double kVAh { get; }

        ulong VAh { get; }
    }
}
