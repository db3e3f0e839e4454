/*
 * Describes a threshold soft alarm: ThresholdValue, comparator mode and Hysteresis stay on this
 * object, and the device service settings are forwarded to a private inner ActionServerITDto. A
 * constructor can supply that inner object, and deserialization replaces it with a new one before
 * members are set. DeviceID comes from the base class, not from the inner object.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ActionSoftAlarmThresholdServerITDto : ActionDeviceDto , IActionServerITDto
    {
        /// <summary>
        /// Supplies a new inner object, whose constructor sets the multiplier to 1.
        /// </summary>
        public ActionSoftAlarmThresholdServerITDto() : this(new ActionServerITDto()) {}

        /// <summary>
        /// On both construction paths the constructor body overwrites this initializer value.
        /// </summary>
        ActionServerITDto   _ServerITAction = new ActionServerITDto();
        /// <summary>
        /// Keeps the given reference, so the caller and this instance share one object. The
        /// argument must not be null: the field would stay null and the first forwarded property
        /// access would throw.
        /// </summary>
        public ActionSoftAlarmThresholdServerITDto(ActionServerITDto actionServerItDto)
        {
            _ServerITAction = actionServerItDto;
        }

        /// <summary>
        /// DataContract deserialization bypasses constructors and initializers, so this creates the
        /// inner object that the forwarded setters then fill.
        /// </summary>
        [OnDeserializing()]
        internal void OnDeserializing(StreamingContext context)
        {
            _ServerITAction = new ActionServerITDto();
        }

        [DataMember]
        public double ThresholdValue { get; set; }

        [DataMember]
        public ThresholdComparatorMode ActivationMode { get; set; }

        [DataMember]
        public double Hysteresis { get; set; }

        public override string ToString()
        {
            // ActivationMode appears under the BehaviorMode label; both doubles use
            // current-culture formatting, and the inner object's text comes last.
            return string.Format("{0}::ThresholdValue={1}::BehaviorMode={2}::Hysteresis={3}::{4}",
                base.ToString(), ThresholdValue.ToString(), ActivationMode.ToString(), Hysteresis.ToString(), _ServerITAction.ToString());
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
