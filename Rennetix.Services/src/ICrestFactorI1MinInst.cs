namespace Rennetix.Services
{
    /// <summary>
    /// Service type CrestFactorI1MinInst (type marker)
    /// </summary>
    public interface ICrestFactorI1MinInst
    {
    }
}
