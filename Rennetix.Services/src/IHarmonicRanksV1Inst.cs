namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksV1Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksV1Inst
    {
    }
}
