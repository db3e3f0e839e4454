namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QSumMinInst (type marker)
    /// </summary>
    public interface IQSumMinInst
    {
    }
}
