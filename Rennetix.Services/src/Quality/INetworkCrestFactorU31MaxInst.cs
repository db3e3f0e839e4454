namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkCrestFactorU31MaxInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorU31MaxInst
    {
    }
}
