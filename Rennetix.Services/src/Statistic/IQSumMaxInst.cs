namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QSumMaxInst (type marker)
    /// </summary>
    public interface IQSumMaxInst
    {
    }
}
