namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF1AvgInst (type marker)
    /// </summary>
    public interface IpF1AvgInst
    {
    }
}
