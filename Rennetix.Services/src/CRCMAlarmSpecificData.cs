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
        /// Leaves both delays at 0; deserialized delays are stored as received, without halving.
        /// </summary>
        public CRCMAlarmSpecificData()
        {}

        /// <summary>
        /// A dropoutDelay of 5 stores 2.5.
        /// </summary>
        public CRCMAlarmSpecificData(double startupDelay, double dropoutDelay)
        {
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
        }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }    
}
