namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionOutput (type marker)
    /// </summary>
    public interface ICfgSectionOutput
    {
    }
}
