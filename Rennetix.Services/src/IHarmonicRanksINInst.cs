namespace Rennetix.Services
{
    /// <summary>
    /// Service type HarmonicRanksINInst (type marker)
    /// </summary>
    public interface IHarmonicRanksINInst
    {
    }
}
