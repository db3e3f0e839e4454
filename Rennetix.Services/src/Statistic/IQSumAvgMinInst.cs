namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QSumAvgMinInst (type marker)
    /// </summary>
    public interface IQSumAvgMinInst
    {
    }
}
