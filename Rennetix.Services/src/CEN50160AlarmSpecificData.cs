using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160AlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays are kept as given, as in the other alarm data types.
        /// </summary>
        public CEN50160AlarmSpecificData(EventType eventType, double startupDelay, double dropoutDelay)
        {
            this.EventType = eventType;
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public EventType EventType { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
