namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type NetworkU23Inst (type marker)
    /// </summary>
    public interface INetworkU23Inst
    {
    }
}
