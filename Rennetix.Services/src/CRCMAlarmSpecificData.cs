using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Remote Control Management
    /// </summary>
    [DataContract]
    public class CRCMAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Leaves both delays at 0; deserialized delays are stored as received.
        /// </summary>
        public CRCMAlarmSpecificData()
        {}

        /// <summary>
        /// Both delays are kept as given.
        /// </summary>
        public CRCMAlarmSpecificData(double startupDelay, double dropoutDelay)
        {
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }    
}
