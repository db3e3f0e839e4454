/*
 * Serializable remote server model that combines an endpoint, credentials, a folder list, transfer
 * flags and a configuration-read trigger. The typed constructor builds on the default one to pick
 * a port and a default hourly cron trigger. The copy constructor deep-copies the nested objects
 * through their Copy methods. Serialization hooks put back that same default trigger when the
 * stored one is missing, is not a TriggerCron or has an empty expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class RemoteServer : BaseModel
    {
        #region Constructor

        /// <summary>
        /// Starts with an empty endpoint, an empty NetworkCredential and one unnamed folder, so the
        /// folder list always has one entry to edit; ReadConfigurationTrigger stays null here.
        /// </summary>
        public RemoteServer()
        {
            EndPoint = new IPEndPoint();
            Credentials = new NetworkCredential();
            Folders = new List<RemoteFolder>();

            Folders.Add(new RemoteFolder());
        }

        public RemoteServer(RemoteServer model)
            : base(model)
        {
            IsActive = model.IsActive;
            // Endpoint, credentials and trigger are copied through their own Copy methods, so the
            // model must have the first two set; a server built without a trigger keeps none.
            EndPoint = model.EndPoint.Copy() as IPEndPoint;
            Credentials = model.Credentials.Copy() as Credential;
            // Each folder is copied with its own Copy, and the results are cast back; a null
            // Folders list or a null entry throws.
            Folders = model.Folders.Select(item => item.Copy()).Cast<RemoteFolder>().ToList();
            SecureCommunication = model.SecureCommunication;
            UsePassive = model.UsePassive;
            ServerType = model.ServerType;
            TransfertLogFile = model.TransfertLogFile;
            ReadConfigurationTrigger = model.ReadConfigurationTrigger?.Copy() as Trigger;
        }

        /// <summary>
        /// Runs the default constructor first, so EndPoint exists before its port is set.
        /// </summary>
        public RemoteServer(RemoteServerType serverType)
            : this()
        {
            ServerType = serverType;

            // FTP gets port 21 and a fresh list with one unnamed folder; every other type gets
            // port 80. Both paths get a cron trigger that fires at minute 0 of every hour.
            if (ServerType == RemoteServerType.FTP)
            {
                EndPoint.Port = 21;
                Folders = new List<RemoteFolder>();
                Folders.Add(new RemoteFolder());
            }
            else
            {
                EndPoint.Port = 80;
            }

            ReadConfigurationTrigger = new TriggerCron("0 */1 * * *");
        }

        #endregion

        #region DataMember

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public IPEndPoint EndPoint { get; set; }

        [DataMember]
        public Credential Credentials { get; set; }

        [DataMember]
        public RemoteServerType ServerType { get; set; }

        [DataMember]
        public List<RemoteFolder> Folders { get; set; }

        [DataMember]
        public bool SecureCommunication { get; set; }

        [DataMember]
        public bool UsePassive { get; set; }

        [DataMember]
        public Trigger ReadConfigurationTrigger { get; set; }

        [DataMember]
        public bool TransfertLogFile { get; set; }
        #endregion

        #region IModel members

        public override object Copy()
        {
            return new RemoteServer(this);
        }

        #endregion


        #region Structure and contextual tree methods

        /// <summary>
        /// Replaces the trigger with the hourly default when it is null, is any Trigger other than
        /// TriggerCron, or is a TriggerCron with a null or empty Expression.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            TriggerCron trigger = ReadConfigurationTrigger as TriggerCron;

            if ((trigger == null)
                || (String.IsNullOrEmpty(trigger.Expression)))
            {
                ReadConfigurationTrigger = new TriggerCron("0 */1 * * *");
            }
        }

        /// <summary>
        /// Runs the same check after writing, so the in-memory object also ends up with a valid
        /// cron trigger; the data already written is left unchanged.
        /// </summary>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            OnDeserialized(context);
        }
        #endregion

    }
}
