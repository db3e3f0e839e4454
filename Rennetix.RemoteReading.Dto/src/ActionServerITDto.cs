/*
 * Action data contract that ties one device service, chosen by name and index, to a variable
 * reference, with a scaling multiplier, a treat behavior and an optional last sample time. It can
 * be built fresh, with a multiplier of 1.0, or copied field by field from another instance. Its
 * text form chains onto the base class's type name, so logs show which action kind is involved.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class ActionServerITDto : ActionDto
    {
        /// <summary>
        /// A multiplier of 1.0 leaves sampled values unscaled; DataContractSerializer skips
        /// constructors, so deserialized instances take the multiplier from the payload instead.
        /// </summary>
        public ActionServerITDto()
        {
            DeviceServiceUnitMultiplier = 1.0;
        }

        /// <summary>
        /// Copies all seven properties and takes the source's multiplier rather than the 1.0
        /// default; a null source throws NullReferenceException at the first read.
        /// </summary>
        public ActionServerITDto(ActionServerITDto source)
        {
            DeviceID = source.DeviceID;
            DeviceServiceIndex = source.DeviceServiceIndex;
            DeviceServiceName = source.DeviceServiceName;
            DeviceServiceUnitMultiplier = source.DeviceServiceUnitMultiplier;
            TreatBehavior = source.TreatBehavior;
            VariableReference = source.VariableReference;
            LastSampleTimeStamp = source.LastSampleTimeStamp;
        }

        [DataMember]
        public string DeviceID
        {
            get;
            set;
        }

        [DataMember]
        public string VariableReference
        {
            get;
            set;
        }

        [DataMember]
        public string DeviceServiceName
        {
            get;
            set;
        }

        [DataMember]
        public int DeviceServiceIndex
        {
            get;
            set;
        }

        [DataMember]
        public double DeviceServiceUnitMultiplier
        {
            get;
            set;
        }

        [DataMember]
        public MasterITTreatBehaviorType TreatBehavior
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastSampleTimeStamp
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Lists every property except VariableReference, e.g.
            // "ActionServerITDto::DeviceID=D1::...::TreatBehavior=RealTime::LastSampleTimeStamp="
            // when no sample time is set.
            return string.Format(@"{0}::DeviceID={1}::DeviceServiceName={2}::DeviceServiceIndex={3}::DeviceServiceUnitMultiplier={4}::TreatBehavior={5}::LastSampleTimeStamp={6}",
                base.ToString(),
                DeviceID,
                DeviceServiceName,
                DeviceServiceIndex,
                DeviceServiceUnitMultiplier,
                TreatBehavior,
                LastSampleTimeStamp
                );
        }
    }
}
