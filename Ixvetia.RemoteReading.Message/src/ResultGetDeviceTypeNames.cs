namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for defining result for to get device type names.
    /// </summary>
    [DataContract]
    public class ResultGetDeviceTypeNames : ResultMessage
    {
        /// <summary>
        /// Initializes a new instance of the ResultGetDeviceTypeNames class.
        /// </summary>
        public ResultGetDeviceTypeNames()
        {
        }

        /// <summary>
        /// Gets or sets the DeviceTypeNames
        /// </summary>
        [DataMember]
        public IList<string> DeviceTypeNames { get; set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the device type names.</returns>
        public override string ToString()
        {
            // The items are joined with ";", so ["A","B"] logs as "A;B". A null list prints as
            // empty text. The label says DeviceProtocols, but the values are type names.
            return string.Format("{0}::DeviceProtocols=[{1}]", 
                base.ToString(), 
                this.DeviceTypeNames == null ? "" : string.Join(";", this.DeviceTypeNames.Select(s => s)));
        }
        /// <summary>
        /// Dispatches to VisitResultGetDeviceTypeNames on the device-management result visitor.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetDeviceTypeNames(this, param);
        }
    }
}
