namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkCrestFactorU12MinInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorU12MinInst
    {
    }
}
