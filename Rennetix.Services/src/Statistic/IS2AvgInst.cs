namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S2AvgInst (type marker)
    /// </summary>
    public interface IS2AvgInst
    {
    }
}
