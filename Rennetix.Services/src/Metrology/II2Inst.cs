namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I2Inst (type marker)
    /// </summary>
    public interface II2Inst
    {
    }
}
