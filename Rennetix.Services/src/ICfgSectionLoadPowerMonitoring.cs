namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionLoadPowerMonitoring (type marker)
    /// </summary>
    public interface ICfgSectionLoadPowerMonitoring
    {
    }
}
