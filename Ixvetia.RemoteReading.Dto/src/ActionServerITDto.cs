using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    /// <summary>
    /// Shared server-side action settings; the soft-alarm and polling DTOs wrap an instance of it.
    /// </summary>
    [DataContract]
    public class ActionServerITDto : ActionDeviceDto, IActionServerITDto
    {

        /// <summary>
        /// The multiplier starts at 1, so a new action leaves measures unscaled.
        /// </summary>
        public ActionServerITDto()
        {
            DeviceServiceUnitMultiplier = 1;
        }

        /// <summary>
        /// Copy constructor. CustomVariable is not copied and stays false. Param is copied by
        /// reference, so both objects share the same instance.
        /// </summary>
        public ActionServerITDto(ActionServerITDto source)
        {
            DeviceID = source.DeviceID;
            DeviceServiceIndex = source.DeviceServiceIndex;
            DeviceServiceName = source.DeviceServiceName;
            DeviceServiceUnitMultiplier = source.DeviceServiceUnitMultiplier;
            DeviceServiceType = source.DeviceServiceType;
            TreatBehavior = source.TreatBehavior;
            VariableReference = source.VariableReference;
            LastSampleTimeStamp = source.LastSampleTimeStamp;
            Param = source.Param;
        }

        [DataMember]
        public string VariableReference { get; set; }

        /// <summary>
        /// Here to handle a possible change in the ServiceInfo 
        /// </summary>
        [DataMember]
        public string DeviceServiceName { get; set; }

        /// <summary>
        /// A device service of the same type (Measure, Basic config, or advance)
        /// </summary>
        [DataMember]
        public int DeviceServiceType { get; set; }

        /// <summary>
        /// Id Of the service to pick up on the device. 
        /// This can be used if you have two measures in the master IT that target the same service Name.
        /// </summary>
        [DataMember]
        public int DeviceServiceIndex { get; set; }

        /// <summary>
        /// Multiply measure by param
        /// </summary>
        [DataMember]
        public double DeviceServiceUnitMultiplier { get; set; }

        [DataMember]
        public MasterITTreatBehaviorType TreatBehavior { get; set; }

        [DataMember]
        public DateTime? LastSampleTimeStamp { get; set; }

        /// <summary>
        /// Param to serve during the measure
        /// </summary>
        [DataMember]
        public object Param { get; set; }

        /// <summary>
        /// Left out of both the copy constructor and ToString.
        /// </summary>
        [DataMember]
        public bool CustomVariable { get; set; }

        public override string ToString()
        {
            // VariableReference, DeviceServiceType, Param and CustomVariable are left out of this
            // text.
            return string.Format("{0}::DeviceID={1}::DeviceServiceName={2}::DeviceServiceIndex={3}::DeviceServiceUnitMultiplier={4}::TreatBehavior={5}::LastSampleTimeStamp={6}",
                base.ToString(), DeviceID, DeviceServiceName, DeviceServiceIndex, DeviceServiceUnitMultiplier, TreatBehavior, LastSampleTimeStamp);
        }

        /// <summary>
        /// Empty by default; subclasses override it to name their action kind.
        /// </summary>
        public virtual string GetActionType()
        {
            return string.Empty;
        }

    }
}
