/*
 * Exposes device-polling settings whose values live in a private inner ActionServerITDto: each
 * forwarded property reads and writes that inner object, while DeviceID comes from the base class
 * and DeviceServiceType is held on this object. The service name is pinned to a constant, so
 * whatever a caller or the payload supplies, the name reads back as that constant. The inner
 * object is created by the field initializer on normal construction and again by the
 * deserialization callback, because the serializer fills the forwarded members through these
 * properties.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ActionDevicePollingServerITDto : ActionDeviceDto , IActionServerITDto
    {
        public ActionDevicePollingServerITDto()
        { }

        /// <summary>
        /// Copies the source's values into this instance's own inner object rather than sharing the
        /// source's, so later edits to one copy do not reach the other, except that Param is copied
        /// by reference and both point to the same object. The service name is set to the constant
        /// rather than copied.
        /// </summary>
        public ActionDevicePollingServerITDto(ActionDevicePollingServerITDto source)
        {
            DeviceID                     = source.DeviceID;
            TreatBehavior                = source.TreatBehavior;
            VariableReference            = source.VariableReference;
            LastSampleTimeStamp          = source.LastSampleTimeStamp;
            DeviceServiceIndex           = source.DeviceServiceIndex;
            DeviceServiceName            = DEVICESERVICENAME;
            DeviceServiceUnitMultiplier  = source.DeviceServiceUnitMultiplier;
            Param                        = source.Param;
        }

        /// <summary>
        /// Backing store for every forwarded property; it must not be null when any of them is read
        /// or written.
        /// </summary>
        ActionServerITDto   _ServerITAction = new ActionServerITDto();

        private const string DEVICESERVICENAME = "IDiagPolling";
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
                return DEVICESERVICENAME;
            }
            // The incoming value is discarded: the inner object always receives the constant, so
            // the getter and the inner name stay equal.
            set
            {
                _ServerITAction.DeviceServiceName = DEVICESERVICENAME;
            }
        }
        [DataMember]
        public int DeviceServiceType { get; set; }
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

        /// <summary>
        /// Runs before the serializer assigns members. DataContract deserialization skips
        /// constructors and field initializers, so without this the field would be null and the
        /// first forwarded setter would throw. The new inner object also brings its constructor
        /// default, so a payload without DeviceServiceUnitMultiplier leaves it at 1.
        /// </summary>
        [OnDeserializing()]
        internal void OnDeserializing(StreamingContext context)
        {
            _ServerITAction = new ActionServerITDto();
            DeviceServiceName = DEVICESERVICENAME;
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

        public override string ToString()
        {
            return string.Format("{0}::DeviceID={1}::DeviceServiceName={2}::DeviceServiceIndex={3}::DeviceServiceUnitMultiplier={4}::TreatBehavior={5}::LastSampleTimeStamp={6}",
                base.ToString(), DeviceID, DeviceServiceName, DeviceServiceIndex, DeviceServiceUnitMultiplier, TreatBehavior, LastSampleTimeStamp);
        }

    }

}
