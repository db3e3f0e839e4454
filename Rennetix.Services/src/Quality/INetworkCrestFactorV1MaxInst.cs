namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkCrestFactorV1MaxInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorV1MaxInst
    {
    }
}
