namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDI2MaxInst (type marker)
    /// </summary>
    public interface ITDDI2MaxInst
    {
    }
}
