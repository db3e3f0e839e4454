namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkCrestFactorU12MaxInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorU12MaxInst
    {
    }
}
