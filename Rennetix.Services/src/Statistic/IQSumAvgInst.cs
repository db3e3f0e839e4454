namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QSumAvgInst (type marker)
    /// </summary>
    public interface IQSumAvgInst
    {
    }
}
