namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksU12Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksU12Inst
    {
    }
}
