namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionProductIdent (type marker)
    /// </summary>
    public interface ICfgSectionProductIdent
    {
    }
}
