using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemISOMAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays are kept as given. A null trigger becomes TriggerValue 0. The errorFlags array
        /// is stored by reference.
        /// </summary>
        public CSystemISOMAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay, int[] errorFlags, int? trigger = null)
        {
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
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
