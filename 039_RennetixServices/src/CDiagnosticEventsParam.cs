/*
 * Holds the settings for a diagnostic event read, serialized as a data contract. A new instance
 * asks for all events, sets the read count to 2 and leaves the position index at its default.
 */
namespace Rennetix.Services {
    using System;
    using System.Runtime.Serialization;

    [DataContractAttribute]
    public class CDiagnosticEventsParam {

        public CDiagnosticEventsParam() {

            FilteringOption = EventFilteringOption.AllEvents;
            NoOfReads = 2;
        }

        [DataMember]
        public EventPositionIndex PositionIndex { get; set; }

        [DataMember]
        public EventFilteringOption FilteringOption { get; set; }

        [DataMember]
        public Int32 NoOfReads { get; set; }
    }
}
