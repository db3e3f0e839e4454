namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkTHDU12MinInst (type marker)
    /// </summary>
    public interface INetworkTHDU12MinInst
    {
    }
}
