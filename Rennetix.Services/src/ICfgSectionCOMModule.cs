namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionCOMModule (type marker)
    /// </summary>
    public interface ICfgSectionCOMModule
    {
    }
}
