namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF3AvgMaxInst (type marker)
    /// </summary>
    public interface IpF3AvgMaxInst
    {
    }
}
