namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QSumAvgMaxInst (type marker)
    /// </summary>
    public interface IQSumAvgMaxInst
    {
    }
}
