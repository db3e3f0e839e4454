/*
 * Describes a soft alarm triggered by a state, keeping AlarmOnActivation on this object and
 * forwarding all device service settings to an inner ActionServerITDto. It has no deserialization
 * callback: the private property creates the inner object on first access when the field is null.
 * That covers deserialized instances, where no constructor or initializer runs, and a null passed
 * to the constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ActionSoftAlarmStateServerITDto : ActionDeviceDto , IActionServerITDto
    {
        /// <summary>
        /// Chains to the other constructor with a new inner object, so a default instance starts
        /// with a multiplier of 1.
        /// </summary>
        public ActionSoftAlarmStateServerITDto() : this(new ActionServerITDto())
        { }

        ActionServerITDto   m_ActionServerITDto = new ActionServerITDto();
        /// <summary>
        /// Stores the given object by reference, not a copy, so changes made through this instance
        /// show up in the caller's object and the reverse.
        /// </summary>
        public ActionSoftAlarmStateServerITDto(ActionServerITDto actionServerItDto)
        {
            ActionServerITDto = actionServerItDto;
        }

        /// <summary>
        /// Every forwarded property goes through this getter, so none of them can reach a null
        /// inner object.
        /// </summary>
        private ActionServerITDto ActionServerITDto
        {
            get
            {
                if (m_ActionServerITDto == null)
                    m_ActionServerITDto = new ActionServerITDto();

                return m_ActionServerITDto;
            }
            set
            {
                m_ActionServerITDto = value;
            }
        }

        [DataMember]
        public bool AlarmOnActivation { get; set; }

        public override string ToString()
        {
            // With AlarmOnActivation true the text reads "...::AlarmOnActivation=True::" followed
            // by the inner object's own text.
            return string.Format("{0}::AlarmOnActivation={1}::{2}",
                base.ToString(), AlarmOnActivation.ToString(), ActionServerITDto?.ToString());
        }

        [DataMember]
        public int DeviceServiceIndex
        {
            get
            {
                return ActionServerITDto.DeviceServiceIndex;
            }
            set
            {
                ActionServerITDto.DeviceServiceIndex = value;
            }
        }
        [DataMember]
        public string DeviceServiceName
        {
            get
            {
                return ActionServerITDto.DeviceServiceName;
            }
            set
            {
                ActionServerITDto.DeviceServiceName = value;
            }
        }
        [DataMember]
        public int DeviceServiceType
        {
            get
            {
                return ActionServerITDto.DeviceServiceType;
            }
            set
            {
                ActionServerITDto.DeviceServiceType = value;
            }
        }
        [DataMember]
        public double DeviceServiceUnitMultiplier
        {
            get
            {
                return ActionServerITDto.DeviceServiceUnitMultiplier;
            }

            set
            {
                ActionServerITDto.DeviceServiceUnitMultiplier = value;
            }
        }
        [DataMember]
        public DateTime? LastSampleTimeStamp
        {
            get
            {
                return ActionServerITDto.LastSampleTimeStamp;
            }
            set
            {
                ActionServerITDto.LastSampleTimeStamp = value;
            }
        }
        [DataMember]
        public object Param
        {
            get
            {
                return ActionServerITDto.Param;
            }
            set
            {
                ActionServerITDto.Param = value;
            }
        }
        [DataMember]
        public MasterITTreatBehaviorType TreatBehavior
        {
            get
            {
                return ActionServerITDto.TreatBehavior;
            }

            set
            {
                ActionServerITDto.TreatBehavior = value;
            }
        }

        [DataMember]
        public string VariableReference
        {
            get
            {
                return ActionServerITDto.VariableReference;
            }

            set
            {
                ActionServerITDto.VariableReference = value;
            }
        }

    }

}
