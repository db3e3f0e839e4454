namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorI2MaxInst (type marker)
    /// </summary>
    public interface ICrestFactorI2MaxInst
    {
    }
}
