namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDI3MinInst (type marker)
    /// </summary>
    public interface ITDDI3MinInst
    {
    }
}
