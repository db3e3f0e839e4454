namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDI1MinInst (type marker)
    /// </summary>
    public interface ITDDI1MinInst
    {
    }
}
