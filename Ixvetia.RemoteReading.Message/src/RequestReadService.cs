/*
 * Requests a read of named services on a device, with per-service arguments held in
 * ServicesParameters as object values. Because those values are typed object, the KnownType
 * attribute points DataContractSerializer to GetKnownTypesForService for the parameter classes
 * that may travel in the dictionary. Accept hands the message to VisitRequestReadService.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services;
using Ixvetia.RemoteReading.Dto;
using System.Linq;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.RemoteReading.Message
{
    /// <summary>
    /// The attribute names the static method by string. Renaming GetKnownTypesForService therefore
    /// compiles fine but breaks this contract when it is serialized.
    /// </summary>
    [DataContract()]
    [KnownType("GetKnownTypesForService")]
    public class RequestReadService : RequestMessage
    {
        public RequestReadService() { }

        public RequestReadService(ClientDto client)
            : base(client)
        { }

        #region Properties

        /// <summary>
        /// Numéro de device concerné
        /// </summary>
        [DataMember()]
        public string DeviceID { get; set; }

        /// <summary>
        /// nom des services a lire
        /// </summary>
        [DataMember()]
        public IList<string> ServicesName { get; set; }

        /// <summary>
        /// Parametres transmis au service
        /// </summary>
        [DataMember()]
        public IDictionary<string, object> ServicesParameters { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return String.Format("{0}::Device={1}::ServicesName=[{2}]", base.ToString(), DeviceID, this.ServicesName.ToList().ToString("-"));
        }

        #endregion

        #region IMessage

        public override System.Object Accept(IMessageVisitor visitor, System.Object param)
        {
            // The cast throws InvalidCastException if the visitor does not implement
            // IDeviceServiceRequestVisitor.
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestReadService(this, param);
        }

        #endregion

        /// <summary>
        /// Each call builds a fresh list of seven types. A new parameter class stored in
        /// ServicesParameters must be added here, because the serializer accepts object-typed
        /// values only when their types are known to it.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypesForService()
        {
            List<Type> knownTypes = new List<System.Type>();
            knownTypes.Add(typeof(CHistoryParam));
            knownTypes.Add(typeof(CDiagnosticEventsParam));
            knownTypes.Add(typeof(CReadCommandProtocolParam));
            knownTypes.Add(typeof(CPlugNumberParam));
            knownTypes.Add(typeof(CChannelNumberList));
            knownTypes.Add(typeof(CLoadNumberParam));
            knownTypes.Add(typeof(CReadModbusGenericParam));
            return knownTypes;
        }
    }
}
