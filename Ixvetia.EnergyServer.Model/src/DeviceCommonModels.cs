/*
 * Lists the device communication protocols, with None as value zero, and whether data is treated
 * in real time, historically or both.
 */
namespace Ixvetia.EnergyServer.Model
{
    public enum DeviceProtocolType
    {
        None,
        ModBusRTUSerial,
        ModBusTCP_RTU,
        ModBusTCP,
        EtherLib,
        SNMP,
        CommandSerial,
    }

    public enum TreatBehavior
    {
        RealTime,
        Historical,
        Both
    }
}
