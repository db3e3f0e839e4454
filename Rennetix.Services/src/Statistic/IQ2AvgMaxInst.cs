namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q2AvgMaxInst (type marker)
    /// </summary>
    public interface IQ2AvgMaxInst
    {
    }
}
