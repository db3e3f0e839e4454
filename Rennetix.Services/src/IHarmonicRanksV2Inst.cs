namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksV2Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksV2Inst
    {
    }
}
