using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemDxxCommunicationLossSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Adds nothing to the base, which stores the delays as given.
        /// </summary>
        public CSystemDxxCommunicationLossSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay) 
            : base(alarmType, startupDelay, dropoutDelay)
        {}
    }
}
