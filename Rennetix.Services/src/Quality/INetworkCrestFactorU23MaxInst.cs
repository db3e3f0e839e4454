namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkCrestFactorU23MaxInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorU23MaxInst
    {
    }
}
