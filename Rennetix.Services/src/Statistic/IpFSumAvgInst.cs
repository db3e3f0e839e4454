namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pFSumAvgInst (type marker)
    /// </summary>
    public interface IpFSumAvgInst
    {
    }
}
