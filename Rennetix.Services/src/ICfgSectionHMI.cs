namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionHMI (type marker)
    /// </summary>
    public interface ICfgSectionHMI
    {
    }
}
