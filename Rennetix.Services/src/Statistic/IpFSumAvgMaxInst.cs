namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pFSumAvgMaxInst (type marker)
    /// </summary>
    public interface IpFSumAvgMaxInst
    {
    }
}
