/*
 * Exposes a get-only frequency reading through two doubles, Hz and CentiHz.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Frequency
    /// </summary>
    public interface IFreq : IValue
    {
        double Hz { get; }

        double CentiHz { get; }
    }
}
