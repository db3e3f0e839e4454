/*
 * Settings for an SMTP server: host, port choice, sender address, credential, and a
 * secure-communication flag that is on by default. Copies get a deep-copied credential and a new
 * Id from BaseModel.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  public class SMTPServer : BaseModel
  {
    #region Constant
    private const SMTPPort DefaultSMTPPort = SMTPPort.SMTP25;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public SMTPServer()
      : base()
    {
      Host = string.Empty;
      Port = SMTPPort.SMTP25;
      MailSender = string.Empty;
      // A fresh server holds an empty NetworkCredential instead of null, which the copy
      // constructor needs because it calls Copy on it.
      Credentials = new NetworkCredential();
      SecureCommunication = true;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public SMTPServer(SMTPServer model)
      : base(model)
    {
      Host = model.Host;
      Port = model.Port;
      MailSender = model.MailSender;
      // Credentials must be non-null on the source; the copy is cast back to Credential.
      Credentials = model.Credentials.Copy() as Credential;
      SecureCommunication = model.SecureCommunication;
    }
    #endregion

    #region Properties
    [DataMember]
    public string Host { get; set; }

    [DataMember]
    public SMTPPort Port { get; set; }

    [DataMember]
    public string MailSender { get; set; }

    [DataMember]
    public Credential Credentials { get; set; }

    [DataMember]
    public bool SecureCommunication { get; set; }

    #endregion

    #region Public method

    /// <summary>
    /// Returns a new SMTPServer built by the copy constructor.
    /// </summary>
    public override object Copy()
    {
      return new SMTPServer(this);
    }
    #endregion
  }
}
