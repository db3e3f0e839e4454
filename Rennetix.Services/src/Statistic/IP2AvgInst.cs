namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P2AvgInst (type marker)
    /// </summary>
    public interface IP2AvgInst
    {
    }
}
