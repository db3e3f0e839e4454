namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkTHDU12MaxInst (type marker)
    /// </summary>
    public interface INetworkTHDU12MaxInst
    {
    }
}
