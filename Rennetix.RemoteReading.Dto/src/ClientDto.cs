/*
 * Data contract identifying a client by a caller-supplied identifier plus a session ID that is
 * either generated or given.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class ClientDto
    {
        public ClientDto(string identifier)
        {
            // Each call makes a new random session ID, so two clients built with the same
            // identifier still get different sessions.
            SessionID = Guid.NewGuid().ToString();
            Identifier = identifier;
        }

        public ClientDto(string identifier, string sessionId)
        {
            SessionID = sessionId;
            Identifier = identifier;
        }

        /// <summary>
        /// Reuses the source's session instead of generating one; a null source throws.
        /// </summary>
        public ClientDto(ClientDto source)
            : this(source.Identifier, source.SessionID)
        {
        }

        [DataMember]
        public string SessionID
        {
            get;
            set;
        }

        [DataMember]
        public string Identifier
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("Identifier={0}::SessionID={1}", Identifier, SessionID);
        }
    }
}
