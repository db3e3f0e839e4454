/*
 * Reply carrying COM port names for the DCS port request. It has the same shape as the extended
 * list reply but is visited through VisitResultGetDCSComPorts.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultGetDCSComPorts : ResultMessage
    {
        public ResultGetDCSComPorts()
        {
        }

        [DataMember]
        public IList<string> ComPortList { get; set; }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetDCSComPorts(this, param);
        }
    }
}
