namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type pFSumInst (type marker)
    /// </summary>
    public interface IpFSumInst
    {
    }
}
