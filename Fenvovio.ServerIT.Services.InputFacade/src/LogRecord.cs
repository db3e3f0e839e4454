/*
 * Defines a WCF data contract for a log entry holding an event type and subtype, a state flag, a
 * source, an event date and a message text, each a plain property over a field exposed to the
 * serializer.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvovio.ServerIT.Services.InputFacade
{
    [DataContract(Namespace = "http://fenvovio.com/ServerIT.Services.InputFacade")]
    public class LogRecord
    {
        /// <summary>
        /// A record built with new starts with type Message and State true, but
        /// DataContractSerializer does not run field initializers when deserializing, so a received
        /// record with those members absent gets null and false instead.
        /// </summary>
        private string eventType = "Message";
        [DataMember]
        public string EventType
        {
            get { return eventType; }
            set { eventType = value; }
        }

        private string eventSubType;
        [DataMember]
        public string EventSubType
        {
            get { return eventSubType; }
            set { eventSubType = value; }
        }

        private bool state = true;
        [DataMember]
        public bool State
        {
            get { return state; }
            set { state = value; }
        }

        private string source;
        [DataMember]
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        private DateTime eventDate;
        [DataMember]
        public DateTime EventDate
        {
            get { return eventDate; }
            set { eventDate = value; }
        }

        private string message;
        [DataMember]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
