namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkTHDU23MaxInst (type marker)
    /// </summary>
    public interface INetworkTHDU23MaxInst
    {
    }
}
