namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorI3MaxInst (type marker)
    /// </summary>
    public interface ICrestFactorI3MaxInst
    {
    }
}
