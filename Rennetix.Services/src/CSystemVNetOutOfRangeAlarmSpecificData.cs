using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemVNetOutOfRangeAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Adds nothing to the base, which stores the delays as given.
        /// </summary>
        public CSystemVNetOutOfRangeAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        {}
    }
}
