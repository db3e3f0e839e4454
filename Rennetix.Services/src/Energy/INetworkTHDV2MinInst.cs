namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkTHDV2MinInst (type marker)
    /// </summary>
    public interface INetworkTHDV2MinInst
    {
    }
}
