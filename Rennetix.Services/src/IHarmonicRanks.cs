using Ixvetia.Framework.Extension;

namespace Rennetix.Services
{
    /// <summary>
    /// Harmonics by rank in percent
    /// </summary>
    public interface IHarmonicRanks : IValue
    {
        /// <summary>
        /// Keys are ushort, so ranks cannot be negative and stop at 65535.
        /// </summary>
        CCustomDictionary<ushort, double> HarmonicsInPercent { get; set; }
    }
}
