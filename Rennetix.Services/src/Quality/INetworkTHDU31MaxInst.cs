namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkTHDU31MaxInst (type marker)
    /// </summary>
    public interface INetworkTHDU31MaxInst
    {
    }
}
