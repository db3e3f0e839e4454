using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Framework;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    using Model = Ixvetia.EnergyServer.Model;

    /// <summary>
    /// Converts a remote mail-server setting into the energy server's SMTP record, either as a new
    /// record or onto an existing one.
    /// </summary>
    internal class RemoteSmtpServerMapper : IMapToNew<RemoteServer, Model.SMTPServer>, IMapToExisting<RemoteServer, Model.SMTPServer>
    {
        #region IMapToNew<RemoteServer, Model.SMTPServer> Members

        /// <summary>
        /// A null source gives a null result and no record is created.
        /// </summary>
        public Model.SMTPServer Map(RemoteServer source)
        {
            Model.SMTPServer target = null;
            if (source != null)
            {
                target = new Model.SMTPServer();
                Map(source, target);
            }

            return target;
        }

        #endregion
        #region IMapToExisting<RemoteServer, Model.SMTPServer> Members

        public void Map(RemoteServer source, Model.SMTPServer target)
        {
            target.Credentials = source.Credentials;
            target.SecureCommunication = source.SecureCommunication;
            target.Host = source.EndPoint.Name;
            // The port values are the port numbers themselves.
            target.Port = (Model.SMTPPort)source.EndPoint.Port;
            target.MailSender = source.EmailAddress;
        }
        #endregion
    }
}
