namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P1AvgMinInst (type marker)
    /// </summary>
    public interface IP1AvgMinInst
    {
    }
}
