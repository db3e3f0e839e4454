/*
 * Action data contract that targets one device by its identifier string.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class ActionDeviceDto : ActionDto
    {
        [DataMember]
        public string DeviceID
        {
            get;
            set;
        }

        public override string ToString()
        {
            // With DeviceID "D1" this yields "ActionDeviceDto::DeviceID=D1"; a null DeviceID
            // prints as an empty value.
            return string.Format("{0}::DeviceID={1}", base.ToString(), DeviceID);
        }
    }
}
