namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionRCM (type marker)
    /// </summary>
    public interface ICfgSectionRCM
    {
    }
}
