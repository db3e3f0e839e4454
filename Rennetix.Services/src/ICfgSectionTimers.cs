namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionTimers (type marker)
    /// </summary>
    public interface ICfgSectionTimers
    {
    }
}
