/*
 * Holds voltage interharmonic values as a settable array of CU.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Voltage interharmonics
    /// </summary>
    public interface IInterHarmonicsTension : IInterHarmonics, IValue
    {
        CU[] InterHarmoValues { get; set; }
    }
}
