namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P2AvgMaxInst (type marker)
    /// </summary>
    public interface IP2AvgMaxInst
    {
    }
}
