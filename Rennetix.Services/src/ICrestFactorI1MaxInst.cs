namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorI1MaxInst (type marker)
    /// </summary>
    public interface ICrestFactorI1MaxInst
    {
    }
}
