namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorInMaxInst (type marker)
    /// </summary>
    public interface ICrestFactorInMaxInst
    {
    }
}
