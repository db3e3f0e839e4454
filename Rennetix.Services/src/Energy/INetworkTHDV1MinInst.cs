namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkTHDV1MinInst (type marker)
    /// </summary>
    public interface INetworkTHDV1MinInst
    {
    }
}
