using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.Device
{
    /// <summary>
    /// ExtensionData keeps unknown data-contract members so they survive a round trip. It is
    /// excluded from XML serialization.
    /// </summary>
    [DataContract]
    public class DeviceParameters : IExtensibleDataObject
    {
        private ExtensionDataObject m_extensionData;

        /// <summary>
        /// Device name reference in the device tree
        /// </summary>
        [DataMember] public string DeviceId { get; set; }

        /// <summary>
        /// Polling timeout
        /// </summary>
        [DataMember] public int? PollingTimeout { get; set; }

        [XmlIgnore] public ExtensionDataObject ExtensionData
        {
            get { return this.m_extensionData; }
            set { this.m_extensionData = value; }
        }
    }
}
