namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type NetworkV2Inst (type marker)
    /// </summary>
    public interface INetworkV2Inst
    {
    }
}
