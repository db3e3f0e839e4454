namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pFSumMinInst (type marker)
    /// </summary>
    public interface IpFSumMinInst
    {
    }
}
