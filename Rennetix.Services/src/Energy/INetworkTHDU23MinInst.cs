namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkTHDU23MinInst (type marker)
    /// </summary>
    public interface INetworkTHDU23MinInst
    {
    }
}
