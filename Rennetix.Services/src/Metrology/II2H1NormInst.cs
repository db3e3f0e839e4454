namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I2H1NormInst (type marker)
    /// </summary>
    public interface II2H1NormInst
    {
    }
}
