namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type I2MaxInst (type marker)
    /// </summary>
    public interface II2MaxInst
    {
    }
}
