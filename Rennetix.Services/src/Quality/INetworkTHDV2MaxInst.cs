namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkTHDV2MaxInst (type marker)
    /// </summary>
    public interface INetworkTHDV2MaxInst
    {
    }
}
