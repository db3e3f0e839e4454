namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q1AvgMinInst (type marker)
    /// </summary>
    public interface IQ1AvgMinInst
    {
    }
}
