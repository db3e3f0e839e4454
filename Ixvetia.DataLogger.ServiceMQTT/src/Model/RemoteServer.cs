/*
 * Contract for a remote file server: active flag, endpoint, credentials, folder, security, passive
 * mode, email address and log file transfer, plus the inherited server type.
 */
using Ixvetia.EnergyServer.Model;
using System;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class RemoteServer : RemoteServerIdentifier
    {
        /// <summary>
        /// Non-null defaults for endpoint, credentials and folder, with passive mode on.
        /// </summary>
        public RemoteServer()
        {
            this.EndPoint = new IPEndPoint();
            this.Credentials = new NetworkCredential();
            this.Folder = String.Empty;
            this.UsePassive = true;
        }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public IPEndPoint EndPoint { get; set; }

        [DataMember]
        public NetworkCredential Credentials { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Folder { get; set; }

        [DataMember]
        public bool SecureCommunication { get; set; }

        /// <summary>
        /// Nullable, so an absent value stays distinct from false; RemoteFileServerMapper reads
        /// null as false.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public bool? UsePassive { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string EmailAddress { get; set; }

        [DataMember]
        public bool TransfertLogFile { get; set; }
    }
}
