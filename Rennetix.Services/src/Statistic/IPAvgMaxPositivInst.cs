namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PAvgMaxPositivInst (type marker)
    /// </summary>
    public interface IPAvgMaxPositivInst
    {
    }
}
