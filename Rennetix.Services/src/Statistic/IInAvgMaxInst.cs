namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type InAvgMaxInst (type marker)
    /// </summary>
    public interface IInAvgMaxInst
    {
    }
}
