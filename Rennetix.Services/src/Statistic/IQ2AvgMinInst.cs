namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q2AvgMinInst (type marker)
    /// </summary>
    public interface IQ2AvgMinInst
    {
    }
}
