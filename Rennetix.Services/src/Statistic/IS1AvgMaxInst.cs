namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S1AvgMaxInst (type marker)
    /// </summary>
    public interface IS1AvgMaxInst
    {
    }
}
