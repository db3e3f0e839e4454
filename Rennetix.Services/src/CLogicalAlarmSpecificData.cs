using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CLogicalAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays are halved, so a startupDelay of 6 stores 3; logicalInput is kept as given.
        /// </summary>
        public CLogicalAlarmSpecificData(Inputs logicalInput, double startupDelay, double dropoutDelay)
        {
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
            LogicalInput = logicalInput;
        }

        [DataMember]
        public Inputs LogicalInput { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
