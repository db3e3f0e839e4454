namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorInMinInst (type marker)
    /// </summary>
    public interface ICrestFactorInMinInst
    {
    }
}
