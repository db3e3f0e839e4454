namespace Rennetix.Services
{
    /// <summary>
    /// Service type CfgSectionMeasurement (type marker)
    /// </summary>
    public interface ICfgSectionMeasurement
    {
    }
}
