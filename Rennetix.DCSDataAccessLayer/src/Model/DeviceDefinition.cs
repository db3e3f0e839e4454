/*
 * Models the device catalogue as a tree. DevicesDefinitions holds DeviceType entries, and each
 * DeviceType holds its identity, a list of DeviceDefinition entries and optional alarm, state and
 * configuration descriptions. Element names come from attributes, not property names, for both
 * serializers. Copy walks down the tree with each level calling its children's Copy, but a
 * DeviceDefinition is cloned shallowly, so its Services list stays shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "DeviceDefinition")]
    [XmlRoot(ElementName = "DeviceDefinition")]
    public class DeviceDefinition : ICopiable<DeviceDefinition>
    {
        /// <summary>
        /// These are serialized as Type, Class and AssemblyPath even though the properties carry a
        /// Dev prefix. Renaming a property leaves the XML unchanged, but changing ElementName
        /// changes which elements are read and written.
        /// </summary>
        [DataMember(Name = "Type")]
        [XmlElement(ElementName = "Type")]
        public string DevType { get; set; }

        [DataMember(Name = "Class")]
        [XmlElement(ElementName = "Class")]
        public string DevClass { get; set; }

        [DataMember(Name = "AssemblyPath")]
        [XmlElement(ElementName = "AssemblyPath")]
        public string DevAssemblyPath { get; set; }

        [DataMember(Name = "ServicesDescriptionFile")]
        [XmlElement(ElementName = "ServicesDescriptionFile")]
        public string DevServicesDescriptionFile { get; set; }

        /// <summary>
        /// XmlIgnore keeps Services out of XML, so XmlSerializer leaves the constructor's empty
        /// list and code has to fill it. Only DataContractSerializer carries it, under the default
        /// name Services.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public List<ServiceDefinition> Services { get; set; }


        /// <summary>
        /// For serialization
        /// </summary>
        public DeviceDefinition() 
        {
            this.Services = new List<ServiceDefinition>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Services is an empty list rather than
        /// null.
        /// </summary>
        public DeviceDefinition(string oType, string oClass, string oAssembly, string oServicesDescriptionFile)
            : this()
        {
            this.DevType = oType;
            this.DevClass = oClass;
            this.DevAssemblyPath = oAssembly;
            this.DevServicesDescriptionFile = oServicesDescriptionFile;
        }

        public DeviceDefinition Copy()
        {
            // Shallow clone: the strings are immutable, but the copy and the original hold the
            // same Services list, so adding a service to one shows in the other.
            return (DeviceDefinition)this.MemberwiseClone();
        }
    }

    [DataContract]
    [XmlRoot(ElementName = "DevicesDefinitions")]
    public class DevicesDefinitions : ICopiable<DevicesDefinitions>
    {
        /// <summary>
        /// Each DeviceType is written as a repeated DeviceType element directly under
        /// DevicesDefinitions.
        /// </summary>
        [DataMember(Name = "DeviceType")]
        [XmlElement(ElementName = "DeviceType")]
        public List<DeviceType> DeviceTypes { get; set; }

        public DevicesDefinitions()
        {
            DeviceTypes = new List<DeviceType>();
        }

        public void Add(DeviceType devDef)
        {
            DeviceTypes.Add(devDef);
        }

        public DevicesDefinitions Copy()
        {
            DevicesDefinitions endDefinition = new DevicesDefinitions();
            endDefinition.DeviceTypes = this.DeviceTypes.Select(s => s.Copy()).ToList();

            return endDefinition;
        }
    }

    [DataContract]
    [XmlRoot(ElementName = "DeviceType")]
    public class DeviceType : ICopiable<DeviceType>
    {
        [DataMember(Name = "Name")]
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "ProductID")]
        [XmlElement(ElementName = "ProductID")]
        public int ProductID { get; set; }

        [DataMember(Name = "ManufacturerInfo")]
        [XmlElement(ElementName = "ManufacturerInfo")]
        public string ManufacturerInfo { get; set; }


        [DataMember(Name = "DeviceDefinition")]
        [XmlElement(ElementName = "DeviceDefinition")]
        public List<DeviceDefinition> DeviceDefinitions { get; set; }

        /// <summary>
        /// The constructor does not create these three members, so they stay null when their
        /// elements are missing from the XML.
        /// </summary>
        [DataMember(Name = "AvailableAlarmIDList")]
        [XmlElement(ElementName = "AvailableAlarmIDList")]
        public DeviceAlarmsAvailable DeviceAlarms { get; set; }

        [DataMember(Name = "AvailableStateIDList")]
        [XmlElement(ElementName = "AvailableStateIDList")]
        public DeviceStatesAvailable DeviceStates { get; set; }

        [DataMember(Name = "ConfigurationDescription")]
        [XmlElement(ElementName = "ConfigurationDescription")]
        public ConfigurationDescription DeviceConfigurationDescription { get; set; }

        public DeviceType()
        {
            DeviceDefinitions = new List<DeviceDefinition>();
        }

        public void Add(DeviceDefinition devDef)
        {
            DeviceDefinitions.Add(devDef);
        }

        public DeviceType Copy()
        {
            // Name, ProductID and ManufacturerInfo are copied by assignment, which is enough for
            // strings and an int. The list is rebuilt from per-definition copies.
            DeviceType endDefinition = new DeviceType();
            endDefinition.Name = this.Name;
            endDefinition.ProductID = this.ProductID;
            endDefinition.ManufacturerInfo = this.ManufacturerInfo;
            endDefinition.DeviceDefinitions = this.DeviceDefinitions.Select(s => s.Copy()).ToList();

            // These null checks are needed because the constructor leaves states, alarms and
            // configuration null. The configuration copy duplicates its task lists and sections in
            // turn.
            endDefinition.DeviceStates = this.DeviceStates == null ? null : this.DeviceStates.Copy();
            endDefinition.DeviceAlarms = this.DeviceAlarms == null ? null : this.DeviceAlarms.Copy();

            endDefinition.DeviceConfigurationDescription = this.DeviceConfigurationDescription == null ? null : this.DeviceConfigurationDescription.Copy();

            return endDefinition;
        }
    }
}
