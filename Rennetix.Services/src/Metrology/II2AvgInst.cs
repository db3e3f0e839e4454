namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I2AvgInst (type marker)
    /// </summary>
    public interface II2AvgInst
    {
    }
}
