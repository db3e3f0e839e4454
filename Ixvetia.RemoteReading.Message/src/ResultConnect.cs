using Ixvetia.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Result of the VisitedConnect
   /// </summary>
	[DataContract]
	public class ResultConnect : ResultMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultConnect"/> class.
		/// </summary>
		public ResultConnect() :
			base()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="ResultConnect"/> class.</summary>
		/// <param name="client">The client.</param>
		public ResultConnect(ClientDto client) :
			this()
		{
			// Chaining through this() first creates the default ResultDto in the base class, then
			// stores the client. ResultConnect keeps its own Client because it derives from
			// ResultMessage, not RequestMessage.
			Client = client;
		}

		/// <summary>
		/// Gets or sets the message's argument Client.
		/// </summary>
		/// <value>
		/// The client.
		/// </value>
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
			return string.Format("{0}::Client=[{1}]", base.ToString(), Client);
		}

		/// <summary>
		/// Accept the specified visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		/// <param name="param">The parameter.</param>
		/// <returns>
		/// The generic response object
		/// </returns>
		public override object Accept(IMessageVisitor visitor, object param)
		{
			// The visitor must implement IAuthentificationResultVisitor. Any other visitor makes
			// this cast throw InvalidCastException instead of falling back to a generic handler.
			return ((IAuthentificationResultVisitor)visitor).VisitResultConnect(this, param);
		}
	}
}
