namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF3AvgMinInst (type marker)
    /// </summary>
    public interface IpF3AvgMinInst
    {
    }
}
