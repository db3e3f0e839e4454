namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkCrestFactorV1MinInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorV1MinInst
    {
    }
}
