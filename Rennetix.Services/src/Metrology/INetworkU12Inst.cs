namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type NetworkU12Inst (type marker)
    /// </summary>
    public interface INetworkU12Inst
    {
    }
}
