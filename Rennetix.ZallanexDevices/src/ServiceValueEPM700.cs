using Rennetix.Device;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for EasyPact meter
    /// </summary>
    public abstract class ServiceValueEPM700 : DeviceValue
    {
    }
}
