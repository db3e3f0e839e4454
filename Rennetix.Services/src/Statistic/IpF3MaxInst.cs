namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF3MaxInst (type marker)
    /// </summary>
    public interface IpF3MaxInst
    {
    }
}
