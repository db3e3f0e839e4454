/*
 * Holds the SNMP v3 settings for one user: a user name, plus a password and protocol choice for
 * authentication and another for privacy. Each property reads and writes its own field with no
 * checks, so null passwords and any enum value are accepted.
 */
using System;
using Rennetix.Protocol;

namespace Rennetix.ProtocolSNMP {
    [Serializable]
    //It has been created in order to manage SNMP V3 authentification and privacy for a device.
    public class SNMPSecurity {
        private String _username;
        private String _authenticationPassword;
        /// <summary>
        /// Both enum fields hold None (value 0) until set.
        /// </summary>
        private AuthentificationProtocol _authenticationProtocol;
        private String _privacyPassword;
        private PrivacyProtocol _privacyProtocol;

        public SNMPSecurity() {  }

        public String UserName {
            get { return _username; }
            set { _username = value; }
        }

        public String AuthentificationPassword {
            get { return _authenticationPassword; }
            set { _authenticationPassword = value; }
        }

        public AuthentificationProtocol AuthentificationProtocol {
            get { return _authenticationProtocol; }
            set { _authenticationProtocol = value; }
        }

        public String PrivacyPassword {
            get { return _privacyPassword; }
            set { _privacyPassword = value; }
        }

        public PrivacyProtocol PrivacyProtocol {
            get { return _privacyProtocol; }
            set { _privacyProtocol = value; }
        }

    }
}
