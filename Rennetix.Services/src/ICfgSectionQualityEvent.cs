namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionQualityEvent (type marker)
    /// </summary>
    public interface ICfgSectionQualityEvent
    {
    }
}
