namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type I1AvgMaxInst (type marker)
    /// </summary>
    public interface II1AvgMaxInst
    {
    }
}
