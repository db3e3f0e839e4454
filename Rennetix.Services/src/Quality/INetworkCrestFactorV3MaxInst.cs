namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkCrestFactorV3MaxInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorV3MaxInst
    {
    }
}
