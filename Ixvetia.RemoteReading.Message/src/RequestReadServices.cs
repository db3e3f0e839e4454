namespace Ixvetia.RemoteReading.Message
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Rennetix.Protocol;
    using Rennetix.Services;
    using Ixvetia.Common.Misc.Extensions;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// The KnownType string must match the name of a static method below. It lets the serializer
    /// handle the parameter objects stored as object in ServicesParameters.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypesForService")]
    public class RequestReadServices : RequestMessage
    {
        public RequestReadServices()
        {
        }

        public RequestReadServices(ClientDto client)
            : base(client)
        {
        }

        /// <summary>
        /// Gets or sets the DeviceID
        /// </summary>
        [DataMember]
        public string DeviceID
        {
            get;
            set;
        }

     
        /// <summary>
        /// Gets or sets the Force
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public bool? Force
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the service name
        /// </summary>
        [DataMember]
        public IList<string> ServicesName { get; set; }

        /// <summary>
        /// Gets or sets the Services Parameters
        /// </summary>
        [DataMember]
        public IDictionary<string, object> ServicesParameters { get; set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the device and the service names.</returns>
        public override string ToString()
        {
            // ToString("-") is the project's list extension with "-" as the separator; it is
            // called on ServicesName without a null check.
            return string.Format("{0}::Device={1}::ServicesName=[{2}]",
                base.ToString(),
                this.DeviceID,
                this.ServicesName.ToList().ToString("-"));
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestReadServices(this, param);
        }

        /// <summary>
        /// Must stay public, static, parameterless and return IEnumerable&lt;Type&gt; for the
        /// KnownType lookup. Add any new parameter type here.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypesForService()
        {
            var list = new List<Type>(new[]{
                typeof(CHistoryParam),
                typeof(CDiagnosticEventsParam),
                typeof(CReadCommandProtocolParam),
                typeof(CPlugNumberParam),
                typeof(CChannelNumberList),
                typeof(CLoadNumberParam),
                typeof(CReadModbusGenericParam)
            });
            return list;
        }
    }
}
