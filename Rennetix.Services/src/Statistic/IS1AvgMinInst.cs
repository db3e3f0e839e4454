namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S1AvgMinInst (type marker)
    /// </summary>
    public interface IS1AvgMinInst
    {
    }
}
