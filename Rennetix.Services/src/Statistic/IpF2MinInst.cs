namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF2MinInst (type marker)
    /// </summary>
    public interface IpF2MinInst
    {
    }
}
