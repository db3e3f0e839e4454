/*
 * Data-contract control message holding only the sender's Uuid and the control kind, used for
 * discovery, joining and heartbeats.
 */
namespace Ixvetia.Framework.Communities.Mqtt
{
    using Ixvetia.Framework.Communities;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CommunityControlMessageDto
    {
        #region Public_DataMembers

        [DataMember] public String Sender { get; set; }

        [DataMember] public CommunityControlMessageType Control { get; set; }

        #endregion Public_DataMembers

        #region Public_Constructors

        public CommunityControlMessageDto(String sender, CommunityControlMessageType control)
        {
            Sender = sender;
            Control = control;
        }

        #endregion Public_Constructors

        #region Public_Methods

        public override string ToString()
        {
            // Produces text such as Sender=a1::Control=Heartbeat.
            return string.Format($"Sender={ Sender}::Control={Control}");
        }

        #endregion Public_Methods
    }
}
