/*
 * Reply telling whether a device could be reached, handled by VisitResultCheckCommunication.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultCheckCommunication : ResultMessage
    {
        public ResultCheckCommunication()
        {
            // Matches the bool default, so a reply reports failure unless a handler sets it to
            // true.
            this.CommunicationStatus = false;
        }

        [DataMember]
        public bool CommunicationStatus { get; set; }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultCheckCommunication(this, param);
        }
    }
}
