/*
 * Lists the states a device type can report, each pairing a string StateID with an integer
 * DeviceStateID, written as repeated DeviceState elements under DeviceStatesAvailable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
     [DataContract(Name = "DeviceStateAvailable")]
     [XmlRoot(ElementName = "DeviceStateAvailable")]
    public class DeviceStateAvailable : ICopiable<DeviceStateAvailable>
    {
        [DataMember(Name = "StateID")]
        [XmlElement(ElementName = "StateID")]
        public string StateID { get; set; }

        [DataMember(Name = "DeviceStateID")]
        [XmlElement(ElementName = "DeviceStateID")]
        public int DeviceStateID { get; set; }

        public DeviceStateAvailable() { }

        public DeviceStateAvailable Copy()
        {
            // Unlike the alarm entry, this copy uses MemberwiseClone, so a null StateID is carried
            // over as null instead of throwing.
            return (DeviceStateAvailable)this.MemberwiseClone();
        }
    }

     [DataContract(Name = "DeviceStatesAvailable")]
     [XmlRoot(ElementName = "DeviceStatesAvailable")]
    public class DeviceStatesAvailable : ICopiable<DeviceStatesAvailable>
    {
        [DataMember(Name = "DeviceState")]
        [XmlElement(ElementName = "DeviceState")]
        public List<DeviceStateAvailable> DeviceStates { get; set; }

        public DeviceStatesAvailable()
        {
            this.DeviceStates = new List<DeviceStateAvailable>();
        }

        public DeviceStatesAvailable Copy()
        {
            DeviceStatesAvailable endDefinition = new DeviceStatesAvailable();
            // Rebuilding the list from per-state copies keeps later edits to either list or its
            // entries from reaching the other. A null entry in the list throws.
            endDefinition.DeviceStates = this.DeviceStates.Select(s => s.Copy()).ToList();

            return endDefinition;
        }
    }
}
