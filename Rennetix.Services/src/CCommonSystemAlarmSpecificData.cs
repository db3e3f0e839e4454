using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCommonSystemAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Base for several system alarm data types; both delays are stored as given.
        /// </summary>
        public CCommonSystemAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
        {
            this.AlarmType = alarmType;
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public SystemAlarmType AlarmType { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
