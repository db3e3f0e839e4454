namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF1AvgMaxInst (type marker)
    /// </summary>
    public interface IpF1AvgMaxInst
    {
    }
}
