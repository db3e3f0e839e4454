namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorI2MinInst (type marker)
    /// </summary>
    public interface ICrestFactorI2MinInst
    {
    }
}
