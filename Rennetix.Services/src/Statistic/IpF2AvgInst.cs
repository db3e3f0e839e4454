namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF2AvgInst (type marker)
    /// </summary>
    public interface IpF2AvgInst
    {
    }
}
