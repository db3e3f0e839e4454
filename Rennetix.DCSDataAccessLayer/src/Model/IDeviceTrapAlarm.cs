namespace Rennetix.DCSDataAccessLayer.Model
{
    /// <summary>
    /// Used to match incoming SNMP-style trap messages to a device by their oid.
    /// </summary>
    public interface IDeviceTrapAlarm
    {
        /// <summary>
        /// Determines if the device is the source of the event there oid and component are taken from.
        /// </summary>
        /// <param name="oid">The oid of an event that should be tested.</param>
        /// <returns>True if the device is source, otherwise false.</returns>
        bool IsThisDeviceAlarm(string oid);

        /// <summary>
        /// Reports whether the received trap raises the alarm rather than clearing it.
        /// </summary>
        bool AlarmIsActivated(string oidOfTrapMessageReceived);

    }
}
