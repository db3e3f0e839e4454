namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF1MinInst (type marker)
    /// </summary>
    public interface IpF1MinInst
    {
    }
}
