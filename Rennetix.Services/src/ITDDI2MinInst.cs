namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDI2MinInst (type marker)
    /// </summary>
    public interface ITDDI2MinInst
    {
    }
}
