/*
 * Carries a logical alarm's input and its startup and dropout delays as a data contract. The only
 * constructor copies the arguments unchanged, though it takes the input first and assigns it last.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CLogicalAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays and logicalInput are kept as given.
        /// </summary>
        public CLogicalAlarmSpecificData(Inputs logicalInput, double startupDelay, double dropoutDelay)
        {
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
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
