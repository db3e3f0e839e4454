namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P1AvgInst (type marker)
    /// </summary>
    public interface IP1AvgInst
    {
    }
}
