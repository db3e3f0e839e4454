/*
 * Reply to an add-device request that returns a device id in DeviceID, dispatched to
 * VisitResultAddDevice.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ResultAddDevice : ResultMessage
    {
        public ResultAddDevice()
        {
        }
        [DataMember]
        public string DeviceID { get; set; }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultAddDevice(this, param);
        }
    }
}
