namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionRF (type marker)
    /// </summary>
    public interface ICfgSectionRF
    {
    }
}
