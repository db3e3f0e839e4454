namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pFSumMaxInst (type marker)
    /// </summary>
    public interface IpFSumMaxInst
    {
    }
}
