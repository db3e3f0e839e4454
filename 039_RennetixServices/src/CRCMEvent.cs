/*
 * Describes one event as a data-contract value. Its type, severity, status and cause use the enums
 * nested in CRCMEvents, with two integer values alongside, and its text is the fixed label "RCM
 * Event" with no unit.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CRCMEvent : CEventValue, IRCMEvent
    {
        #region Properties

        [DataMemberAttribute()]
        public CRCMEvents.EVENT_TYPE EventType { get; set; }

        [DataMemberAttribute()]
        public CRCMEvents.EVENT_SEVERITY Severity { get; set; }

        [DataMemberAttribute()]
        public CRCMEvents.EVENT_STATUS Status { get; set; }

        [DataMemberAttribute()]
        public CRCMEvents.EVENT_CAUSE Cause { get; set; }

        [DataMemberAttribute()]
        public Int32 ValueLow { get; set; }

        [DataMemberAttribute()]
        public Int32 ValueHigh { get; set; }

        public override string Value
        {
            get { return "RCM Event"; }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// The enum properties start at their first members: State, None, NonActive and Unknown.
        /// </summary>
        public CRCMEvent()
        {}

        #endregion
    }
}
