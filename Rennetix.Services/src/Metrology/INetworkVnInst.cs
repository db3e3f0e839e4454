namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type NetworkVnInst (type marker)
    /// </summary>
    public interface INetworkVnInst
    {
    }
}
