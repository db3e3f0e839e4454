namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionCommands (type marker)
    /// </summary>
    public interface ICfgSectionCommands
    {
    }
}
