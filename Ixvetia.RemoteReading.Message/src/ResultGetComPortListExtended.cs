/*
 * Reply that holds COM port names as strings for the extended port-list request. ComPortList stays
 * null until a handler assigns it.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultGetComPortListExtended : ResultMessage
    {
        public ResultGetComPortListExtended()
        {
        }

        [DataMember]
        public IList<string> ComPortList { get; set; }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetComPortListExtended(this, param);
        }
    }
}
