namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type pF3MinInst (type marker)
    /// </summary>
    public interface IpF3MinInst
    {
    }
}
