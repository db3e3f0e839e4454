namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkCrestFactorV2MaxInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorV2MaxInst
    {
    }
}
