namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksU23Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksU23Inst
    {
    }
}
