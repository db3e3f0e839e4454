namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type I3AvgMaxInst (type marker)
    /// </summary>
    public interface II3AvgMaxInst
    {
    }
}
