namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type NetworkU31Inst (type marker)
    /// </summary>
    public interface INetworkU31Inst
    {
    }
}
