namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P1AvgMaxInst (type marker)
    /// </summary>
    public interface IP1AvgMaxInst
    {
    }
}
