/*
 * Wraps a single ServiceConfig so that XmlSerializer reads and writes it as a Config element
 * inside a Service root. The constructor supplies a default Config, so the wrapper never starts
 * empty.
 */
using System;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    /// <summary>
    /// A container for the ServiceConfigs of the device.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "Service")]
    public class ServiceConfiguration : ICopiable<ServiceConfiguration>
    {       
        [XmlElement("Config")]
        public ServiceConfig Config { get; set; }

        public ServiceConfiguration()
        {
            Config = new ServiceConfig();
        }       

        /// <summary>
        /// Compares only addressing and value-format fields and ignores DeviceName, ServiceName,
        /// Force and TypeList, so two configs that differ only in ServiceName count as equal. A
        /// null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(ServiceConfig serviceConfig)
        {
            return Config.FrameName == serviceConfig.FrameName &&
            Config.StartAddress == serviceConfig.StartAddress &&
            Config.Length == serviceConfig.Length &&
            Config.FunctionCode == serviceConfig.FunctionCode &&
            Config.Encoding == serviceConfig.Encoding &&
            Config.Freq == serviceConfig.Freq &&
            Config.Scale == serviceConfig.Scale &&
            Config.Unit == serviceConfig.Unit &&
            Config.Access == serviceConfig.Access &&
            Config.Compatibility == serviceConfig.Compatibility &&
            Config.Index == serviceConfig.Index &&
            Config.Type == serviceConfig.Type;
        }

        public ServiceConfiguration Copy()
        {
            // Shallow clone: the copy wraps the same ServiceConfig instance, so setting a property
            // on copy.Config also changes the original's.
            return (ServiceConfiguration)this.MemberwiseClone();
        }
    }
}
