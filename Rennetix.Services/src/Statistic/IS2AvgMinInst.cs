namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S2AvgMinInst (type marker)
    /// </summary>
    public interface IS2AvgMinInst
    {
    }
}
