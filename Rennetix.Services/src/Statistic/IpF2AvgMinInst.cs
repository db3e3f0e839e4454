namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF2AvgMinInst (type marker)
    /// </summary>
    public interface IpF2AvgMinInst
    {
    }
}
