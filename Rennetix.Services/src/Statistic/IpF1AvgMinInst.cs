namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF1AvgMinInst (type marker)
    /// </summary>
    public interface IpF1AvgMinInst
    {
    }
}
