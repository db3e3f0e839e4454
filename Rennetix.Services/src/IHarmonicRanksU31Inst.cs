namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksU31Inst (type marker)
    /// </summary>
    public interface IHarmonicRanksU31Inst
    {
    }
}
