/*
 * Reply describing a device type's configuration: its sections plus task lists for before and
 * after reads and writes, dispatched to a device-management result visitor. The constructor sets
 * nothing, so every list starts null.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the result of the request Get Device Cfg Description
    /// </summary>
    [DataContract]
    public class ResultGetDeviceCfgDescription : ResultMessage
    {
        public ResultGetDeviceCfgDescription()
        {
        }

        [DataMember]
        public List<CfgSectionDto> CfgSections { get; set; }        
        [DataMember]
        public List<CfgTaskDto> BeforeReadTasks { get; set; }
        [DataMember]
        public List<CfgTaskDto> AfterReadTasks { get; set; }
        [DataMember]
        public List<CfgTaskDto> BeforeWriteTasks { get; set; }
        [DataMember]
        public List<CfgTaskDto> AfterWriteTasks { get; set; }
        [DataMember]
        public string DeviceType { get; set; }

        public override string ToString()
        {
            // Sections are logged under the Services label. A null list leaves the brackets empty,
            // as in "<base>::DeviceType=T::Services=[]"; otherwise List.ToString gives the list's
            // type name.
            return string.Format("{0}::DeviceType={1}::Services=[{2}]",
                base.ToString(),
                this.DeviceType,
            this.CfgSections == null ? "" : this.CfgSections.ToString());
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            // Dispatches to VisitResultGetGetDeviceCfgSections, and whatever that returns becomes
            // Accept's result.
            return ((IDeviceManagementResultVisitor)visitor).VisitResultGetGetDeviceCfgSections(this, param);
        }
    }
}
