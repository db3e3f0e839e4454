namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type NetworkV1Inst (type marker)
    /// </summary>
    public interface INetworkV1Inst
    {
    }
}
