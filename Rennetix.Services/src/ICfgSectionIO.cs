namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionIO (type marker)
    /// </summary>
    public interface ICfgSectionIO
    {
    }
}
