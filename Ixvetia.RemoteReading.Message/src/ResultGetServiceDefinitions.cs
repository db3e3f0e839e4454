namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for to return the service definitions.
    /// </summary>
    [DataContract]
    public class ResultGetServiceDefinitions : ResultMessage
    {
        /// <summary>
        /// Returns the service definitions that match the requested device type and protocol.
        /// </summary>
        public ResultGetServiceDefinitions()
        {
            // This list applies only to instances built locally. After deserialization the value
            // comes from the wire, because DataContractSerializer skips constructors.
            this.Devices = new List<GenericDeviceInfoDto>();
        }

        /// <summary>
        /// Gets or sets the Devices
        /// </summary>
        [DataMember]
        public List<GenericDeviceInfoDto> Devices { get; set; }
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the devices.</returns>
        public override string ToString()
        {
            // Each entry's ToString output is joined with ";". A null list prints as empty text.
            return string.Format("{0}::Devices={1}",
                base.ToString(),
                this.Devices == null ? "" : string.Join(";", this.Devices.Select(s => s.ToString())));
        }

        /// <summary>
        /// Note the plural "Services" in the visitor method name.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetServicesDefinitions(this, param);
        }
    }
}
