/*
 * Defines the connect and disconnect request and result messages and the two visitor interfaces
 * that handle them. Each message's Accept casts the visitor to the matching request or result
 * interface and calls its own visit method, returning that method's value. A connect request
 * builds its client from an identifier alone and records the host name of the machine that creates
 * it.
 */
using Rennetix.RemoteReading.Dto;
using System.Runtime.Serialization;
using System.Net;

namespace Rennetix.RemoteReading.Message
{
	public interface IAuthentificationResultVisitor : IMessageResultVisitor, IMessageVisitor
	{
		object VisitResultConnect(ResultConnect request, object param);
		object VisitResultDisconnect(ResultDisconnect reques, object param);
	}

	public interface IAuthentificationRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		object VisitRequestConnect(RequestConnect request, object param);
		object VisitRequestDisconnect(RequestDisconnect request, object param);
	}

	[DataContract(Name = "ResultDisconnect")]
	public class ResultDisconnect : ResultMessage
	{
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IAuthentificationResultVisitor)visitor).VisitResultDisconnect(this, param);
		}
	}

	[DataContract(Name = "ResultConnect")]
	public class ResultConnect : ResultMessage
	{
		public ResultConnect()
		{
		}

		/// <summary>
		/// ResultMessage has no client of its own, so this constructor lets a connect result carry
		/// a client back to the caller.
		/// </summary>
		public ResultConnect(ClientDto client)
		{
			Client = client;
		}

		[DataMember(IsRequired = false)]
		public ClientDto Client { get; private set; }

		public override string ToString()
		{
			return string.Format("{0}::Client=[{1}]", base.ToString(), Client);
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IAuthentificationResultVisitor)visitor).VisitResultConnect(this, param);
		}
	}

	[DataContract(Name = "RequestConnect")]
	public class RequestConnect : RequestMessage
	{
		public RequestConnect(string clientIdentifier)
		{
			Client = new ClientDto(clientIdentifier, string.Empty);
            // Dns.GetHostName returns the name of the machine running this constructor, so
            // ClientAddress holds the sender's host name rather than a numeric address.
            ClientAddress = System.Net.Dns.GetHostName();
		}

		[DataMember(IsRequired = false)]
		public string ClientAddress { get; set; }

		public override string ToString()
		{
			return string.Format("{0}::ClientAddress={1}", base.ToString(), ClientAddress);
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IAuthentificationRequestVisitor)visitor).VisitRequestConnect(this, param);
		}
	}

	[DataContract]
	public class RequestDisconnect : RequestMessage
	{
		public RequestDisconnect()
		{
		}

		public RequestDisconnect(ClientDto client)
			: base(client)
		{
		}

		/// <summary>
		/// Passing a visitor that does not implement IAuthentificationRequestVisitor makes this
		/// cast throw InvalidCastException.
		/// </summary>
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IAuthentificationRequestVisitor)visitor).VisitRequestDisconnect(this, param);
		}
	}
}
