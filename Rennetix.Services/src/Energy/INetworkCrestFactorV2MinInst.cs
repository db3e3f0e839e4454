namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkCrestFactorV2MinInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorV2MinInst
    {
    }
}
