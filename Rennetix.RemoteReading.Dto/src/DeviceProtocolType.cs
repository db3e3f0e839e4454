/*
 * Protocol families a device can use; None is zero, the default.
 */
namespace Rennetix.RemoteReading.Dto
{
    public enum DeviceProtocolType
    {
        None,
        ModBusRTUSerial,
        ModBusTCP_RTU,
        ModBusTCP,
        EtherLib,
        Other
    }
}
