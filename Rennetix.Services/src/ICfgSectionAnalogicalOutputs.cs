namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionAnalogicalOutputs (type marker)
    /// </summary>
    public interface ICfgSectionAnalogicalOutputs
    {
    }
}
