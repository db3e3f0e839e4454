namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type NetworkCrestFactorU23MinInst (type marker)
    /// </summary>
    public interface INetworkCrestFactorU23MinInst
    {
    }
}
