/*
 * Cause-specific details for a combination alarm: the indexes of the two combined alarms and the
 * combination's source.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The indexes are stored as given, with no range check.
        /// </summary>
        public CCombinationAlarmSpecificData(int alarm1Index, int alarm2Index, CombinationAlarmSource alarmSource)
        {
            this.Alarm1Index = alarm1Index;
            this.Alarm2Index = alarm2Index;
            this.AlarmSource = alarmSource;
        }

        [DataMember]
        public int Alarm1Index { get; set; }
        
        [DataMember]
        public int Alarm2Index { get; set; }

        [DataMember]
        public CombinationAlarmSource AlarmSource { get; set; }
    }
}
