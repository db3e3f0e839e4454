namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q2AvgInst (type marker)
    /// </summary>
    public interface IQ2AvgInst
    {
    }
}
