using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemISOMAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays are halved. A null trigger becomes TriggerValue 0. The errorFlags array is
        /// stored by reference.
        /// </summary>
        public CSystemISOMAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay, int[] errorFlags, int? trigger = null)
        {
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
            this.ErrorFlags = errorFlags;
            TriggerValue = trigger.GetValueOrDefault();
        }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }

        [DataMember]
        public int[] ErrorFlags { get; set; }

        [DataMember]
        public int TriggerValue { get; set; }
    }
}
