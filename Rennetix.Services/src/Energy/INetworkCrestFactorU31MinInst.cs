namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkCrestFactorU31MinInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorU31MinInst
    {
    }
}
