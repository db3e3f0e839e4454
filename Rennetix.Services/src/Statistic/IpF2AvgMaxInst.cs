namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF2AvgMaxInst (type marker)
    /// </summary>
    public interface IpF2AvgMaxInst
    {
    }
}
