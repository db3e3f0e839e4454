/*
 * Data-contract message exchanged between actors. It carries the sender's Uuid, an arbitrary
 * payload and an optional Session, which marks a question and names the session that replies go
 * to.
 */
namespace Ixvetia.Framework.Communities.Mqtt
{
    using Ixvetia.Framework.Communities;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CommunityActorsMessageDto
    {
        #region Public_DataMembers

        [DataMember] public String Sender { get; set; }

        [DataMember] public object Payload { get; set; }

        [DataMember] public String Session { get; set; }

        #endregion Public_DataMembers

        #region Public_Constructors

        public CommunityActorsMessageDto(String sender, object payload)
        {
            Sender = sender;
            Payload = payload;
        }

        #endregion Public_Constructors

        #region Public_Methods

        public override string ToString()
        {
            // Null members print as empty text, e.g. Sender=a1::Payload=5::Session= for a plain
            // message.
            return $"Sender={Sender}::Payload={Payload}::Session={Session}";
        }

        #endregion Public_Methods
    }
}
