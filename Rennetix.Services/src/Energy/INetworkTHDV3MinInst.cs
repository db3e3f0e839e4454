namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkTHDV3MinInst (type marker)
    /// </summary>
    public interface INetworkTHDV3MinInst
    {
    }
}
