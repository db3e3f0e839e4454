/*
 * Defines service descriptions, a container for them, and a pair of string dictionaries mapping
 * between ids and names. ServiceDefinition holds only strings, so its shallow clone is a full
 * copy, and ServiceDefinitions builds its copy from those clones. ServiceDictionary's clone, by
 * contrast, shares its dictionaries with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    public class ServiceDictionary : ICopiable<ServiceDictionary>
    {
        /// <summary>
        /// The constructor creates neither dictionary, so both are null until assigned, and nothing
        /// here keeps the two mappings in step.
        /// </summary>
        public Dictionary<string, string> idToName { get; set; }
        public Dictionary<string, string> nameToId { get; set; }
 
        public ServiceDictionary() { }
        public ServiceDictionary Copy()
        {
            // Shallow clone: the copy points at the same two dictionaries, so an entry added
            // through either object is seen by both.
            return (ServiceDictionary)this.MemberwiseClone();
        }
    }


    [DataContract]
    [XmlRoot(ElementName = "ServiceDefinition")]
    public class ServiceDefinition : ICopiable<ServiceDefinition>
    {
        [DataMember(Name = "Category")]
        [XmlElement(ElementName = "Category")]
        public string Category { get; set; }
        
        [DataMember(Name = "DefaultUnit")]
        [XmlElement(ElementName = "DefaultUnit")]
        public string DefaultUnit { get; set; }
        
        [DataMember(Name = "Description")]
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
        
        [DataMember(Name = "Name")]
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
       
        [DataMember(Name = "Nature")]
        [XmlElement(ElementName = "Nature")]
        public string Nature { get; set; }

        [DataMember(Name = "Type")]
        [XmlElement(ElementName = "Type")]
        public string Type { get; set; }

        public ServiceDefinition Copy()
        {
            return (ServiceDefinition)this.MemberwiseClone();
        }

        public ServiceDefinition()
        {

        }
    }

    [DataContract]
    [XmlRoot(ElementName = "ServiceDefinitions")]
    public class ServiceDefinitions : ICopiable<ServiceDefinitions>
    {
        /// <summary>
        /// Relies on the list from the constructor; if Services has been set to null, Add throws.
        /// </summary>
        public void Add(ServiceDefinition serviceType)
        {
            this.Services.Add(serviceType);
        }

        [DataMember(Name = "ServiceDefinition")]
        [XmlElement(ElementName = "ServiceDefinition")]
        public List<ServiceDefinition> Services { get; set; }

        public ServiceDefinitions()
        {
            this.Services = new List<ServiceDefinition>();
        }

        public ServiceDefinitions Copy()
        {
            ServiceDefinitions endDefinitions = new ServiceDefinitions();
            // Each definition is cloned, giving a separate list with separate entries.
            endDefinitions.Services = this.Services.Select(s => s.Copy()).ToList();

            return endDefinitions;
        }
    }
}
