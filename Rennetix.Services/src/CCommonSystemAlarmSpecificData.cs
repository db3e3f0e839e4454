using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCommonSystemAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Base for several system alarm data types; startupDelay 4 and dropoutDelay 6 are stored
        /// as 2 and 3.
        /// </summary>
        public CCommonSystemAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
        {
            this.AlarmType = alarmType;
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
        }

        [DataMember]
        public SystemAlarmType AlarmType { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
