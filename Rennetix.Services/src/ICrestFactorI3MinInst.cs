namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorI3MinInst (type marker)
    /// </summary>
    public interface ICrestFactorI3MinInst
    {
    }
}
