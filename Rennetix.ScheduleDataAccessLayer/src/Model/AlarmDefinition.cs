/*
 * Models the alarm configuration as a root AlarmDefinitions that holds named alarms, each holding
 * named services, with attributes mapping them to XML and data contracts. Each level implements
 * Copy by copying its children, so a copy of the root shares no mutable object with its source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.ScheduleDataAccessLayer.Model
{
    /// <summary>
    /// Alarm definition
    /// </summary>
    [DataContract]
    [XmlRoot(ElementName = "AlarmDefinition")]
    public class AlarmDefinition : ICopiable<AlarmDefinition>
    {
        /// <summary>
        /// Add Service
        /// </summary>
        /// <param name="serviceType"></param>
        public void Add(ServiceDefinition serviceType)
        {
            this.Services.Add(serviceType);
        }

        [DataMember(Name = "Name")]
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        ///<summary>
        /// List of ServiceDefinition included in the alarm.
        /// </summary>
        [DataMember(Name = "ServiceDefinition")]
        [XmlElement(ElementName = "ServiceDefinition")]
        public List<ServiceDefinition> Services { get; set; }

        /// <summary>
        /// constructor of the class.
        /// </summary>
        public AlarmDefinition()
        {
            // Starting with an empty list lets Add and Copy work on an alarm that has no services.
            Services = new List<ServiceDefinition>();
        }

        #region ICopiable<AlarmDefinition> Members

        public AlarmDefinition Copy()
        {
            AlarmDefinition copy = new AlarmDefinition();
            copy.Name = Name;
            // Each service is copied too, so editing copy.Services or its items leaves this alarm
            // unchanged.
            copy.Services = Services.Select(s => s.Copy()).ToList();
            return copy;
        }
        #endregion
    }

    /// <summary>
    /// Root Alarms definition
    /// </summary>
    [DataContract]
    public class AlarmDefinitions : ICopiable<AlarmDefinitions>
    {

        /// <summary>
        /// Add Alarm
        /// </summary>
        /// <param name="section"></param>
        public void Add(AlarmDefinition section)
        {
            this.Alarms.Add(section);
        }

        ///<summary>
        /// Alarms
        /// </summary>
        [DataMember(Name = "AlarmDefinition")]
        [XmlElement(ElementName = "AlarmDefinition")]
        public List<AlarmDefinition> Alarms { get; set; }

        /// <summary>
        /// The root element name comes from the class name because no XmlRoot is set, and alarm
        /// elements repeat directly under it because XmlElement on a list adds no wrapper element.
        /// </summary>
        public AlarmDefinitions()
        {
            this.Alarms = new List<AlarmDefinition>();
        }

        #region ICopiable<AlarmDefinitions> Members

        public AlarmDefinitions Copy()
        {
            AlarmDefinitions copy = new AlarmDefinitions();
            // There is no Name to copy at this level, and each alarm goes through
            // AlarmDefinition.Copy, which also copies its services.
            copy.Alarms = this.Alarms.Select(s => s.Copy()).ToList();
            return copy;
        }
        #endregion
    }

    /// <summary>
    /// Service definition
    /// </summary>
    [DataContract]
    [XmlRoot(ElementName = "ServiceDefinition")]
    public class ServiceDefinition : ICopiable<ServiceDefinition>
    {
        [DataMember(Name = "Name")]
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Deep copy function
        /// </summary>
        public ServiceDefinition Copy()
        {
            // A memberwise clone is enough here because the only member is an immutable string, so
            // nothing in the clone can be changed through the source.
            return (ServiceDefinition)MemberwiseClone();
        }
    }
}
