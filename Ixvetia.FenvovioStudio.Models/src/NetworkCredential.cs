/*
 * Credential holding a user name, a password and an authentication type; it copies itself by
 * copying those three values into a new instance.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class NetworkCredential : Credential
    {
        #region Constructor

        public NetworkCredential()
        {
        }

        /// <summary>
        /// All three members are strings or an enum, so copying the values gives a copy that shares
        /// no mutable state with the model.
        /// </summary>
        public NetworkCredential(NetworkCredential model)
        {
            Password = model.Password;
            UserName = model.UserName;
            AuthentificationPolicy = model.AuthentificationPolicy;
        }
        #endregion


        #region Property(ies)

        [DataMember]
        public String Password { get; set; }

        [DataMember]
        public String UserName { get; set; }

        [DataMember]
        public AuthentificationType AuthentificationPolicy { get; set; }
        #endregion

        #region IModel members
       
        /// <summary>
        /// Returns a new NetworkCredential, which RemoteServer and SMTPServer cast back to
        /// Credential.
        /// </summary>
        public override object Copy()
        {
            return new NetworkCredential(this);
        }
        #endregion
    }
}
