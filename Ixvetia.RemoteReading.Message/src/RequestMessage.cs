using Ixvetia.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
    /// <summary>
    /// This class is the base of all the request message to a RTR.
    /// The specific requests to the diferents physics protocol handlers inherits from the client of this class.
    /// </summary>
    [DataContract]
    public class RequestMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestMessage"/> class.
        ///</summary>
        public RequestMessage()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="RequestMessage"/> class.</summary>
        /// <param name="client">The client.</param>
        protected RequestMessage(ClientDto client)
        {
            // The protected constructor lets each subclass bind the client at construction. The
            // public parameterless constructor leaves Client null until the serializer or a caller
            // sets it.
            Client = client;
        }
        /// <summary>
        /// Define the property Client
        /// </summary>
        [DataMember]
        public ClientDto Client { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The base text comes first, so each subclass's ToString extends the chain with its
            // own fields. A null Client prints as empty brackets because string.Format turns a
            // null argument into an empty string.
            return string.Format("{0}::Client=[{1}]", base.ToString(), Client);
        }
    }
}
