/*
 * Reply that carries device configurations as a list of DeviceDto, visited through
 * VisitResultDeviceConfig.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class ResultDeviceCfg : ResultMessage
    {
        public ResultDeviceCfg()
        {
        }

        [DataMember]
        public IList<DeviceDto> Devices { get; set; }

        public override string ToString()
        {
            // A null Devices list formats as empty brackets after the base text.
            return string.Format("{0}::Devices=[{1}]", base.ToString(), this.Devices);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementResultVisitor)visitor).VisitResultDeviceConfig(this, param);
        }
    }
}
