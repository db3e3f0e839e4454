using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemUDCSaturationAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Adds nothing to the base, which halves the delays.
        /// </summary>
        public CSystemUDCSaturationAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        { }
    }
}
