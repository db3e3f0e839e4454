namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionDummy (type marker)
    /// </summary>
    public interface ICfgSectionDummy
    {
    }
}
