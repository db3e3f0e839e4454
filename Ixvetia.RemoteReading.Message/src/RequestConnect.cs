/*
 * Holds three request messages: the connect request naming the client and its host, a shared
 * placeholder request that answers with a success result instead of visiting, and a device query
 * by identifiers. Accept performs double dispatch: it casts the visitor to the service-specific
 * visitor interface and calls the Visit method for its own type.
 */
namespace Ixvetia.RemoteReading.Message
{
    using Ixvetia.RemoteReading.Dto;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class RequestConnect : RequestMessage
    {
        public RequestConnect()
        {
        }

        /// <summary>
        /// ClientAddress is the local machine's host name from DNS, not an IP address.
        /// </summary>
        public RequestConnect(string clientIdentifier)
        {
            Client = new ClientDto(clientIdentifier, string.Empty);
            ClientAddress = System.Net.Dns.GetHostName();
        }

        [DataMember]
        public string ClientAddress { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::ClientAddress={1}", base.ToString(), ClientAddress);
        }

        public override object Accept(IMessageVisitor visitor, object param)
        {
            // Any visitor that is not an IAuthentificationRequestVisitor makes this cast throw
            // InvalidCastException.
            IAuthentificationRequestVisitor v = (IAuthentificationRequestVisitor)visitor;
            return v.VisitRequestConnect(this, param);
        }
    }

    [DataContract]
    public class EmptyRequestMessage : RequestMessage
    {
        //Singleton
        private static EmptyRequestMessage _Instance = null;

        private EmptyRequestMessage(ClientDto client) : base(client)
        {
        }

        /// <summary>
        /// The first call's client is kept; later calls return that same instance and ignore their
        /// argument.
        /// </summary>
        public static EmptyRequestMessage Instance(ClientDto client)
        {
            if (_Instance == null) _Instance = new EmptyRequestMessage(client);
            return _Instance;
        }

        public override string ToString()
        {
            return string.Format("{0}", base.ToString());
        }

        /// <summary>
        /// The visitor and param are ignored, and each call builds a new ResultDto.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            //Return no error because EmptyMessage is used only as a second part of the process
            //No error are used to say no traitment of both
            ResultDto result = new ResultDto();
            result.Success = true;
            result.Code = ResultCode.Success;
            result.Label = string.Empty;
            return result;
        }
    }

    [DataContract]
    public class RequestGetDevice : RequestMessage
    {
        /// <summary>
        /// The parameterless form passes a null client to the base constructor.
        /// </summary>
        public RequestGetDevice() : this(null)
        {
        }

        public RequestGetDevice(ClientDto client) : base(client)
        {
        }

        [DataMember]
        public List<string> DevicesID { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, an OnlyUsed of false is not serialized, and a missing
        /// member reads back as false.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool OnlyUsed { get; set; }

        public override string ToString()
        {
            return string.Format("{0}", base.ToString());
        }
    }
}
