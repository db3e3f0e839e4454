/*
 * Converts a remote server record into the SMTP server model, either as a new instance or into an
 * existing one. The host comes from the endpoint's name and the sender from the email address. The
 * port is reduced to one of two values.
 */
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Framework;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    using Model = Ixvetia.EnergyServer.Model;

    internal class RemoteSmtpServerMapper : IMapToNew<RemoteServer, Model.SMTPServer>, IMapToExisting<RemoteServer, Model.SMTPServer>
    {
        #region IMapToNew<RemoteServer, Model.SMTPServer> Members

        /// <summary>
        /// A null source returns null.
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

        /// <summary>
        /// source.EndPoint must be non-null, because its Name and Port are read without a check.
        /// </summary>
        public void Map(RemoteServer source, Model.SMTPServer target)
        {
            target.Credentials = source.Credentials;
            target.SecureCommunication = source.SecureCommunication;
            target.Host = source.EndPoint.Name;
            // Only port 25 maps to the standard SMTP value; any other number becomes the
            // submission port 587 and the number itself is not kept.
            target.Port = source.EndPoint.Port == 25 ? Model.SMTPPort.SMTP25 : Model.SMTPPort.SMTP587;
            target.MailSender = source.EmailAddress;
        }
        #endregion
    }
}
