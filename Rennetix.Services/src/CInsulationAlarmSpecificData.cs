using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CInsulationAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Only the two delays are halved. The other values, including manualTestFlag passed as a
        /// double, are stored as given. idsMax lands in IsomAlarmIdsMax.
        /// </summary>
        public CInsulationAlarmSpecificData(
            InsulationAlarmType alarmType
            , double startupDelay
            , double dropoutDelay
            , int alarmCauseCode
            , double manualTestFlag
            , double rfMin
            , double idsMax
            , int lineIndex)
        {
            this.AlarmType = alarmType;
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
            AlarmCauseCode = alarmCauseCode;
            ManualTestFlag = manualTestFlag;
            RfMin = rfMin;
            IsomAlarmIdsMax = idsMax;
            LineIndex = lineIndex;
        }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }

        [DataMember]
        public InsulationAlarmType AlarmType { get; set; }

        [DataMember]
        public int AlarmCauseCode { get; set; }

        [DataMember]
        public double ManualTestFlag { get; set; }

        [DataMember]
        public double RfMin { get; set; }

        [DataMember]
        public double IsomAlarmIdsMax { get; set; }

        [DataMember]
        public int LineIndex { get; set; }
    }
}
