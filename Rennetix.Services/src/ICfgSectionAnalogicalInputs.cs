namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionAnalogicalInputs (type marker)
    /// </summary>
    public interface ICfgSectionAnalogicalInputs
    {
    }
}
