/*
 * Carries one remote-server event: when it happened, whether it is still in progress, the server
 * type and name, a reason code with detail text, the command involved and an optional file name.
 * The setters are private, so values change only through the constructors. The parameterless
 * constructor leaves every property at its type default.
 */
using System;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public class RemoteServerEventMessage
    {
        public RemoteServerEventMessage()
        {
        }

        public RemoteServerEventMessage(DateTime timestamp, bool inProgress, RemoteServerType serverType, string serverName, EventReason reasonType, string reasonDetail, RemoteServerCommand action, string filename = null)
        {
            TimeStamp = timestamp;
            InProgress = inProgress;
            ServerType = serverType;
            ServerName = serverName;
            ReasonType = reasonType;
            // The reasonDetail argument is stored as Reason and action as ServerCommand, so the
            // property names differ from the parameter names.
            Reason = reasonDetail;
            ServerCommand = action;
            Filename = filename;
        }

        public DateTime TimeStamp { get; private set; }

        public bool InProgress { get; private set; }

        public RemoteServerType ServerType { get; private set; }

        public string ServerName { get; private set; }

        public EventReason ReasonType { get; private set; }

        public string Reason { get; private set; }

        public RemoteServerCommand ServerCommand { get; private set; }

        public string Filename { get; private set; }
    }
}
