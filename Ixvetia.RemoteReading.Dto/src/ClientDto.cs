/*
 * Identifies a client session by an identifier and a session ID, plus an optional address that is
 * omitted from the payload when null.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ClientDto : BaseDto
    {
        public ClientDto()
        { }

        /// <summary>
        /// Creates a new session ID from a new GUID in its default hyphenated 36-character form.
        /// </summary>
        public ClientDto(string identifier)
        {
            SessionID = Guid.NewGuid().ToString();
            Identifier = identifier;
        }

        public ClientDto(string identifier, string sessionId)
        {
            SessionID = sessionId;
            Identifier = identifier;
        }

        /// <summary>
        /// Copies only Identifier and SessionID, through the two-argument constructor.
        /// </summary>
        public ClientDto(ClientDto source)
            : this(source.Identifier, source.SessionID)
        {
        }

        [DataMember]
        public string SessionID { get; set; }

        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// Session's user IP from WCF ServiceContract
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ClientAddress { get; set; }

        /// <summary>
        /// ClientAddress is left out of the text form.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Identifier={0}::SessionID={1}", Identifier, SessionID);
        }

    }
}
