namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF1MaxInst (type marker)
    /// </summary>
    public interface IpF1MaxInst
    {
    }
}
