/*
 * Holds the details of one insulation alarm as a data contract: its type, delays, cause code,
 * flag, two limits named RfMin and IsomAlarmIdsMax, and line index. The single constructor copies
 * its eight arguments with no checks, and there is no parameterless constructor.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CInsulationAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// All values, including manualTestFlag passed as a double, are stored as given. idsMax lands in IsomAlarmIdsMax.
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
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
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

        /// <summary>
        /// ManualTestFlag is a double, not a bool, so its JSON value is a number rather than true
        /// or false.
        /// </summary>
        [DataMember]
        public double ManualTestFlag { get; set; }

        [DataMember]
        public double RfMin { get; set; }

        /// <summary>
        /// The JSON field takes this property's name, so readers must look for IsomAlarmIdsMax.
        /// </summary>
        [DataMember]
        public double IsomAlarmIdsMax { get; set; }

        [DataMember]
        public int LineIndex { get; set; }
    }
}
