namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PAvgMaxNegativInst (type marker)
    /// </summary>
    public interface IPAvgMaxNegativInst
    {
    }
}
