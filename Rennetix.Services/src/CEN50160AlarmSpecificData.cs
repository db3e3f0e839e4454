using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160AlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays are halved, as in the other alarm data types, so a dropoutDelay of 1 stores
        /// 0.5.
        /// </summary>
        public CEN50160AlarmSpecificData(EventType eventType, double startupDelay, double dropoutDelay)
        {
            this.EventType = eventType;
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
        }

        [DataMember]
        public EventType EventType { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
