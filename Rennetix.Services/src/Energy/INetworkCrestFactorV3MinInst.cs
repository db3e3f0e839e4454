namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkCrestFactorV3MinInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorV3MinInst
    {
    }
}
