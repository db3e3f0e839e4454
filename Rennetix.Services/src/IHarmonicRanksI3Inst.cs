namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksI3Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksI3Inst
    {
    }
}
