namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q1AvgMaxInst (type marker)
    /// </summary>
    public interface IQ1AvgMaxInst
    {
    }
}
