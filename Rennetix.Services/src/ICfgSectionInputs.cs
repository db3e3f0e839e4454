namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionInputs (type marker)
    /// </summary>
    public interface ICfgSectionInputs
    {
    }
}
