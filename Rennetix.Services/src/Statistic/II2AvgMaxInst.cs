namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type I2AvgMaxInst (type marker)
    /// </summary>
    public interface II2AvgMaxInst
    {
    }
}
