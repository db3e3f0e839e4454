using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemUDCSaturationAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Adds nothing to the base, which stores the delays as given.
        /// </summary>
        public CSystemUDCSaturationAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        { }
    }
}
