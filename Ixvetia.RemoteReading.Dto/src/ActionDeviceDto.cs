/*
 * Adds a device identifier to the base action and appends it to the action's text form.
 */
using System.Runtime.Serialization;


namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ActionDeviceDto : ActionDto, IActionDeviceDto
    {
        [DataMember]
        public string DeviceID { get; set; }

        public override string ToString()
        {
            // With DeviceID "D1" this prints "ActionDeviceDto::DeviceID=D1"; the prefix is the
            // runtime type name from ActionDto, so derived types show their own name.
            return string.Format("{0}::DeviceID={1}", base.ToString(),  DeviceID);
        }
    }
}
