using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemPrimSettingsAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// The base constructor stores the delays; lineNumber is stored as given.
        /// </summary>
        public CSystemPrimSettingsAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay, int lineNumber)
            : base(alarmType, startupDelay, dropoutDelay)
        {
            LineNumber = lineNumber;
        }

        [DataMember]
        public int LineNumber { get; set; }
    }
}
