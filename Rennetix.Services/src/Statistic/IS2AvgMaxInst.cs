namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S2AvgMaxInst (type marker)
    /// </summary>
    public interface IS2AvgMaxInst
    {
    }
}
