using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemInjectedCurrentOutOfRangeSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Adds nothing to the base, which stores the delays as given.
        /// </summary>
        public CSystemInjectedCurrentOutOfRangeSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        {}
    }
}
