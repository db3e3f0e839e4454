namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type NetworkTHDV3MaxInst (type marker)
    /// </summary>
    public interface INetworkTHDV3MaxInst
    {
    }
}
