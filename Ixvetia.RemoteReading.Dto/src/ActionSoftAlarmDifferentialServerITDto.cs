/*
 * Describes a differential soft alarm: threshold value, activation mode and exceed type are held
 * on this object, while the device service settings are forwarded to a private inner
 * ActionServerITDto. DeviceID comes from the base class. The inner object is created by the field
 * initializer on normal construction and replaced by the deserialization callback before the
 * serializer fills the forwarded members.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ActionSoftAlarmDifferentialServerITDto : ActionDeviceDto , IActionServerITDto
    {
        public ActionSoftAlarmDifferentialServerITDto()
        { }

        /// <summary>
        /// Holds every forwarded value; each service property reads or writes through it, so it
        /// must exist before any of them is used.
        /// </summary>
        ActionServerITDto   _ServerITAction = new ActionServerITDto();
        [DataMember]
        public double ThresholdValue { get; set; }
        [DataMember]
        public ActivationMode ActivationMode { get; set; }
        [DataMember]
        public ThresholdExceedType ThresholdExceedType { get; set; }

        /// <summary>
        /// Needed because DataContract deserialization runs no constructor or field initializer;
        /// without it the first forwarded setter would dereference null. Members absent from the
        /// payload keep the inner defaults, such as a multiplier of 1.
        /// </summary>
        [OnDeserializing()]
        internal void OnDeserializing(StreamingContext context)
        {
            _ServerITAction = new ActionServerITDto();
        }

        public override string ToString()
        {
            // Appends the inner object's own text, which begins with its type name, after the
            // threshold and mode; ThresholdExceedType is not printed. The double uses
            // current-culture formatting, so 1.5 may appear as 1,5.
            return string.Format("{0}::ThresholdValue={1}::ActivationOnExceededThreshold={2}::{3}",
                base.ToString(), ThresholdValue.ToString(), ActivationMode.ToString(), _ServerITAction.ToString());
        }

        [DataMember]
        public int DeviceServiceIndex
        {
            get
            {
                return _ServerITAction.DeviceServiceIndex;
            }
            set
            {
                _ServerITAction.DeviceServiceIndex = value;
            }
        }
        [DataMember]
        public string DeviceServiceName
        {
            get
            {
                return _ServerITAction.DeviceServiceName;
            }
            set
            {
                _ServerITAction.DeviceServiceName = value;
            }
        }
        [DataMember]
        public double DeviceServiceUnitMultiplier
        {
            get
            {
                return _ServerITAction.DeviceServiceUnitMultiplier;
            }

            set
            {
                _ServerITAction.DeviceServiceUnitMultiplier = value;
            }
        }
        [DataMember]
        public int DeviceServiceType
        {
            get
            {
                return _ServerITAction.DeviceServiceType;
            }
            set
            {
                _ServerITAction.DeviceServiceType = value;
            }
        }
        [DataMember]
        public DateTime? LastSampleTimeStamp
        {
            get
            {
                return _ServerITAction.LastSampleTimeStamp;
            }
            set
            {
                _ServerITAction.LastSampleTimeStamp = value;
            }
        }
        [DataMember]
        public object Param
        {
            get
            {
                return _ServerITAction.Param;
            }
            set
            {
                _ServerITAction.Param = value;
            }
        }
        [DataMember]
        public MasterITTreatBehaviorType TreatBehavior
        {
            get
            {
                return _ServerITAction.TreatBehavior;
            }

            set
            {
                _ServerITAction.TreatBehavior = value;
            }
        }
        [DataMember]
        public string VariableReference
        {
            get
            {
                return _ServerITAction.VariableReference;
            }

            set
            {
                _ServerITAction.VariableReference = value;
            }
        }

    }

}
