namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF2MaxInst (type marker)
    /// </summary>
    public interface IpF2MaxInst
    {
    }
}
