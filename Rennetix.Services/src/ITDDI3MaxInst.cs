namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDI3MaxInst (type marker)
    /// </summary>
    public interface ITDDI3MaxInst
    {
    }
}
