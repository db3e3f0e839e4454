namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksI1Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksI1Inst
    {
    }
}
