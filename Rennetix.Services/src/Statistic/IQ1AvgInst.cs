namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q1AvgInst (type marker)
    /// </summary>
    public interface IQ1AvgInst
    {
    }
}
