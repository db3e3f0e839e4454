/*
 * Lists the alarms a device type can raise, each pairing a string AlarmID with an integer
 * DeviceAlarmID. The collection copies element by element, so the copy owns its own list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "DeviceAlarmAvailable")]
    [XmlRoot(ElementName = "DeviceAlarmAvailable")]
    public class DeviceAlarmAvailable : ICopiable<DeviceAlarmAvailable>
    {
        [DataMember(Name = "AlarmID")]
        [XmlElement(ElementName = "AlarmID")]
        public string AlarmID { get; set; }

        [DataMember(Name = "DeviceAlarmID")]
        [XmlElement(ElementName = "DeviceAlarmID")]
        public int DeviceAlarmID { get; set; }

        public DeviceAlarmAvailable()
        {

        }

        public DeviceAlarmAvailable Copy()
        {
            DeviceAlarmAvailable oCopy = new DeviceAlarmAvailable();
            // string.Copy throws ArgumentNullException on null, so AlarmID must be set before Copy
            // is called. It returns a distinct string instance with the same text.
            oCopy.AlarmID = string.Copy(this.AlarmID);
            oCopy.DeviceAlarmID = this.DeviceAlarmID;
            return oCopy;
        }

    }

    [DataContract(Name = "DeviceAlarmsAvailable")]
    [XmlRoot(ElementName = "DeviceAlarmsAvailable")]
    public class DeviceAlarmsAvailable : ICopiable<DeviceAlarmsAvailable>
    {
        [DataMember(Name = "DeviceAlarm")]
        [XmlElement(ElementName = "DeviceAlarm")]
        public List<DeviceAlarmAvailable> DeviceAlarms { get; set; }

        public DeviceAlarmsAvailable()
        {
            this.DeviceAlarms = new List<DeviceAlarmAvailable>();
        }

        public DeviceAlarmsAvailable Copy()
        {
            DeviceAlarmsAvailable endC = new DeviceAlarmsAvailable();
            // Each alarm goes through its own Copy, so a single alarm with a null AlarmID makes
            // the whole collection copy fail.
            endC.DeviceAlarms = this.DeviceAlarms.Select(s => s.Copy()).ToList();

            return endC;
        }
    }
}
