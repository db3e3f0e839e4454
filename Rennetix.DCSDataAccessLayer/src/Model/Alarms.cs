/*
 * Defines alarm descriptions that XmlSerializer and DataContractSerializer map to elements of the
 * same names. A plain alarm pairs an identifier with the device's own alarm number, and a list
 * type groups them. Two subclasses add trap OIDs: the coupled kind has separate OIDs for raising
 * and clearing, and the simple kind has one OID that toggles the state. Copy is virtual, so
 * copying a list keeps each item's subclass.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.DCSDataAccessLayer.Serialization;
using System.Linq;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = ("DeviceAlarmAvailable"))]
    [XmlRoot(ElementName = ("DeviceAlarmAvailable"))]
    public class DeviceAlarmAvailable : ICopiable<DeviceAlarmAvailable>
    {
        [DataMember(Name = ("AlarmID"))]
        [XmlElement(ElementName = ("AlarmID"))]
        public string AlarmID { get; set; }

        //DeviceAlarmID : the number that the device use to describes this alarm
        [DataMember(Name = ("DeviceAlarmID"))]
        [XmlElement(ElementName = ("DeviceAlarmID"))]
        public int DeviceAlarmID { get; set; } 

        public DeviceAlarmAvailable()
        {
        }

        /// <summary>
        /// MemberwiseClone makes a new object of the runtime type with the same field values; the
        /// fields here are strings and ints, so the copy shares nothing that can be changed.
        /// </summary>
        public virtual DeviceAlarmAvailable Copy()
        {
            return (DeviceAlarmAvailable)this.MemberwiseClone ();
        }
    }

    [DataContract(Name = ("DeviceAlarmsAvailable"))]
    [XmlRoot(ElementName = ("DeviceAlarmsAvailable"))]
    public class DeviceAlarmsAvailable : ICopiable<DeviceAlarmsAvailable>
    {
        [DataMember(Name = ("DeviceAlarm"))]
        [XmlElement(ElementName = ("DeviceAlarm"))]
        public List<DeviceAlarmAvailable> DeviceAlarms { get; set; }

        public DeviceAlarmsAvailable ()
        {
            DeviceAlarms = new List<DeviceAlarmAvailable>();
        }

        public DeviceAlarmsAvailable Copy()
        {
            DeviceAlarmsAvailable copyDeviceAlarms = new DeviceAlarmsAvailable();
            // Each item is copied through its virtual Copy, so coupled and simple trap alarms keep
            // their own type in the new list.
            copyDeviceAlarms.DeviceAlarms = DeviceAlarms.Select(s => s.Copy()).ToList();
            return copyDeviceAlarms;
        }
    }

    [DataContract(Name = ("DeviceCoupledTrapAlarmAvailable"))]
    [XmlRoot(ElementName = ("DeviceCoupledTrapAlarmAvailable"))]
    public class DeviceCoupledTrapAlarmAvailable : DeviceAlarmAvailable, IDeviceTrapAlarm
    {
        [DataMember(Name = ("ActivatedAlarmOid"))]
        [XmlElement(ElementName = ("ActivatedAlarmOid"))]
        public string ActivatedAlarmOid { get; set; }

        [DataMember(Name = ("DisabledAlarmOid"))]
        [XmlElement(ElementName = ("DisabledAlarmOid"))]
        public string DisabledAlarmOid { get; set; }

        /// <summary>
        /// Same shallow clone as the base, returned as the base type so the signature matches the
        /// override.
        /// </summary>
        public override DeviceAlarmAvailable Copy()
        {
            return (DeviceCoupledTrapAlarmAvailable)this.MemberwiseClone ();
        }

        public bool IsThisDeviceAlarm(string oid)
        {
            bool bRet = false;

            // Matches when the trap OID equals either stored OID; string.Compare treats two nulls
            // as equal, so a null oid also matches when one of the OIDs is unset.
            if (string.Compare(oid,ActivatedAlarmOid)==0 || string.Compare(oid, DisabledAlarmOid)==0)
            {
                bRet = true;
            }

            return bRet;
        }

        public bool AlarmIsActivated(string oidOfTrapMessageReceived)
        {
            bool bRet = false;

            // Only the activated OID means the alarm is raised; a match on the disabled OID
            // returns false, meaning it was cleared.
            if(string.Compare(oidOfTrapMessageReceived,ActivatedAlarmOid)==0)
            {
                bRet = true;
            }

            return bRet;
        }
    }

    [DataContract(Name = ("DeviceSimpledTrapAlarmAvailable"))]
    [XmlRoot(ElementName = ("DeviceSimpledTrapAlarmAvailable"))]
    public class DeviceSimpledTrapAlarmAvailable : DeviceAlarmAvailable
    {
        [DataMember(Name = ("AlarmOid"))]
        [XmlElement(ElementName = ("AlarmOid"))]
        public string AlarmOid { get; set; }

        public override DeviceAlarmAvailable Copy()
        {
            return (DeviceSimpledTrapAlarmAvailable)this.MemberwiseClone ();
        }

        public bool IsThisDeviceAlarm(string oid)
        {
            bool bRet = false;

            if (string.Compare(oid,AlarmOid)==0)
            {
                bRet = true;
            }
            return bRet;
        }

        public bool AlarmIsActivated(bool oldAlarmStatus, string oidOfTrapMessageReceived)
        {
            // The simple trap carries no state of its own, so each received trap flips the
            // previous status: false becomes true and true becomes false, whatever the OID.
            return !oldAlarmStatus;
        }
    }
}
