/*
 * Serializable SMTP server settings made of a host, a port, a sender address, credentials and a
 * secure-communication flag. The default constructor fills these from private defaults, and the
 * copy constructor copies the credentials through their own Copy.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class SMTPServer : BaseModel
    {
        #region Constant(s)

        /// <summary>
        /// Static readonly defaults used only by the default constructor: an empty host and sender,
        /// and SMTPPort.SMTP25.
        /// </summary>
        private static readonly string DefaultSMTPHost = string.Empty;
        private static readonly SMTPPort DefaultSMTPPort = SMTPPort.SMTP25;
        private static readonly string DefaultSMTPMailSender = string.Empty;

        #endregion

        #region constructors

        /// <summary>
        /// Secure communication is switched on by default, and the credentials start as an empty
        /// NetworkCredential.
        /// </summary>
        public SMTPServer()
        {
            Host = DefaultSMTPHost;
            Port = DefaultSMTPPort;
            MailSender = DefaultSMTPMailSender;
            Credentials = new NetworkCredential();
            SecureCommunication = true;
        }


        public SMTPServer(SMTPServer model)
            : base(model)
        {
            Host = model.Host;
            Port = model.Port;
            MailSender = model.MailSender;
            // The model's Credentials must not be null, because its Copy is called directly.
            Credentials = model.Credentials.Copy() as Credential;
            SecureCommunication = model.SecureCommunication;
        }

        #endregion

        #region properties

        [DataMember]
        public string Host
        {
            get;
            set;
        }

        [DataMember]
        public SMTPPort Port
        {
            get;
            set;
        }

        [DataMember]
        public string MailSender
        {
            get;
            set;
        }

        [DataMember]
        public Credential Credentials
        {
            get;
            set;
        }

        [DataMember]
        public bool SecureCommunication
        {
            get;
            set;
        }

        #endregion

        #region IModel members

        public override object Copy()
        {
            return new SMTPServer(this);
        }
        #endregion


    }
}
