/*
 * Groups a device's configuration tasks into four phases (before and after a read, before and
 * after a write) plus the list of available configuration sections. Copy builds a new instance and
 * duplicates each of the five children through their own Copy, so the result shares no lists with
 * the source.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "ConfigurationDescription")]
    public class ConfigurationDescription : ICopiable<ConfigurationDescription>
    {
        [DataMember(Name = "BeforeRead")]
        [XmlElement(ElementName = "BeforeRead")]
        public CfgTasks BeforeReadTasks { get; set; }
        [DataMember(Name = "AfterRead")]
        [XmlElement(ElementName = "AfterRead")]
        public CfgTasks AfterReadTasks { get; set; }
        [DataMember(Name = "BeforeWrite")]
        [XmlElement(ElementName = "BeforeWrite")]
        public CfgTasks BeforeWriteTasks { get; set; }
        [DataMember(Name = "AfterWrite")]
        [XmlElement(ElementName = "AfterWrite")]
        public CfgTasks AfterWriteTasks { get; set; }

        [DataMember(Name = "AvailableConfigSections")]
        [XmlElement(ElementName = "AvailableConfigSections")]
        public CfgSectionsDescription DeviceCfgSections { get; set; }

        public ConfigurationDescription Copy()
        {
            ConfigurationDescription endDefinition = new ConfigurationDescription();
            // The constructor leaves all five members null, and the XML may omit any of them. So
            // each child is copied only when present, and a missing one stays null in the copy.
            endDefinition.BeforeReadTasks = this.BeforeReadTasks == null ? null : this.BeforeReadTasks.Copy();
            endDefinition.AfterReadTasks = this.AfterReadTasks == null ? null : this.AfterReadTasks.Copy();
            endDefinition.BeforeWriteTasks = this.BeforeWriteTasks == null ? null : this.BeforeWriteTasks.Copy();
            endDefinition.AfterWriteTasks = this.AfterWriteTasks == null ? null : this.AfterWriteTasks.Copy();
            endDefinition.DeviceCfgSections = this.DeviceCfgSections == null ? null : this.DeviceCfgSections.Copy();

            return endDefinition;
        }

        public ConfigurationDescription() { }
    }
}
