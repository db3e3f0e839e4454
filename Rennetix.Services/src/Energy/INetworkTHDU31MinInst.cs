namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkTHDU31MinInst (type marker)
    /// </summary>
    public interface INetworkTHDU31MinInst
    {
    }
}
