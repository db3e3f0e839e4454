/*
 * Defines the base message types. Every message prints its runtime type name and can dispatch
 * itself to a visitor. Requests carry a client, and results carry a result record.
 */
using Rennetix.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Message
{
	[DataContract]
	public abstract class Message
	{
		public override string ToString()
		{
			return string.Format("{0}", GetType().Name);
		}

		/// <summary>
		/// The default dispatch visits nothing and returns null. Concrete messages override it to
		/// call their own visit method and return whatever that method returns.
		/// </summary>
		public virtual object Accept(IMessageVisitor visitor, object param)
		{
			return null;
		}
	}

	[DataContract]
	public abstract class RequestMessage : Message
	{
		protected RequestMessage()
		{
		}

		protected RequestMessage(ClientDto client)
		{
			Client = client;
		}

		[DataMember]
		public ClientDto Client { get; set; }

		public override string ToString()
		{
			return string.Format("{0}::Client=[{1}]", base.ToString(), Client);
		}
	}

	[DataContract]
	public abstract class ResultMessage : Message
	{
        protected ResultMessage()
        {
            // Each result starts with an empty result record, so Result is only null if someone
            // later sets it to null.
            Result = new ResultDto();
        }

		[DataMember]
		public ResultDto Result { get; set; }

		public override string ToString()
		{
			return string.Format("{0}::Result=[{1}]", base.ToString(), Result);
		}
	}
}
