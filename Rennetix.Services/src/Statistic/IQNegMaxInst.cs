namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QNegMaxInst (type marker)
    /// </summary>
    public interface IQNegMaxInst
    {
    }
}
