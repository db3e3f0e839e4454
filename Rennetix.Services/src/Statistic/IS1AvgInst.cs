namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S1AvgInst (type marker)
    /// </summary>
    public interface IS1AvgInst
    {
    }
}
