namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P2AvgMinInst (type marker)
    /// </summary>
    public interface IP2AvgMinInst
    {
    }
}
