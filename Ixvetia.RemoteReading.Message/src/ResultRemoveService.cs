/*
 * Carries a device ID and a service name in a serializable result message, and Accept routes
 * visitors to VisitResultRemoveService.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
    [DataContract]
    public class ResultRemoveService : ResultMessage
    {
        #region constructor

        public ResultRemoveService()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public string ServiceName { get; set; }

        #endregion

        #region Overrides
        public override object Accept(IMessageVisitor visitor, object param)
        {
            // A visitor that does not implement IDeviceServiceResultVisitor makes this cast throw
            // InvalidCastException.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultRemoveService(this, param);
        }
        #endregion
    }
}
