namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I2H1AngleInst (type marker)
    /// </summary>
    public interface II2H1AngleInst
    {
    }
}
