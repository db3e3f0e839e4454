namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pFSumAvgMinInst (type marker)
    /// </summary>
    public interface IpFSumAvgMinInst
    {
    }
}
