namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkTHDV1MaxInst (type marker)
    /// </summary>
    public interface INetworkTHDV1MaxInst
    {
    }
}
