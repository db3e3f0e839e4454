using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemVNetOutOfRangeAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Adds nothing to the base, which halves the delays.
        /// </summary>
        public CSystemVNetOutOfRangeAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        {}
    }
}
