namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksI2Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksI2Inst
    {
    }
}
