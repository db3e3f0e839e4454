namespace Rennetix.Services
{
    /// <summary>
    /// Service type TDDI1MaxInst (type marker)
    /// </summary>
    public interface ITDDI1MaxInst
    {
    }
}
