namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionEthernet (type marker)
    /// </summary>
    public interface ICfgSectionEthernet
    {
    }
}
