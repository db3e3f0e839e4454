using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using Rennetix.Protocol;
using Rennetix.Services;
using Dart.Snmp;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Rennetix.ProtocolSNMP
{

    /// <summary>
    /// SNMP configuration associated with a Service :
    /// Encrytpion of all confidential information
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProtocolSNMPCfg : ProtoCfg
    {
        #region prop

        public const int NATIVE_PORT = 161;


        private SNMPSecurity _securityCfg;
 
        #endregion prop

        #region Constructor

        public ProtocolSNMPCfg()
        {
            _securityCfg = new SNMPSecurity();
        }
        #endregion

        #region properties and DataMembers

        [XmlIgnore]
        public SNMPSecurity SecurityCfg
        {
            get
            {
                if (_securityCfg == null)
                {
                    _securityCfg = new SNMPSecurity();
                }
                return _securityCfg;
            }
            set
            {
                _securityCfg = value;
            }
        }
        
        /// <summary>
        /// SNMP V0, V1, V2V3 (View based acces control model)
        /// </summary>
        [DataMember]
        public string UserName
        {
            get { return SecurityCfg.UserName; }
            set { SecurityCfg.UserName = value; }
        }

        /// <summary>
        /// Encrypted Authentification Password.
        /// Derived from SNMPSecurity class.
        /// </summary>
        [DataMember]
        public byte[] EncryptedAuthentificationPassword
        {
            get { return Encrypt(SecurityCfg.AuthentificationPassword); }
            set { SecurityCfg.AuthentificationPassword = Decrypt(value); }
        }

        /// <summary>
        /// Confidential information used by SNMP , it cannot be included in the SNMPCfg
        /// </summary>
        [XmlIgnore]
        public string AuthentificationPassword
        {
            get { return SecurityCfg.AuthentificationPassword; }
            set { EncryptedAuthentificationPassword = Encrypt(value); }
        }

        /// <summary>
        /// SNMPV3 Authentification Protocol , derived from SNMPSecurity class
        /// </summary>
        [DataMember]
        public AuthentificationProtocol AuthentificationProtocol
        {
            get { return SecurityCfg.AuthentificationProtocol; }
            set { SecurityCfg.AuthentificationProtocol = value; }
        }

        /// <summary>
        /// Encrypted Privacy Password.
        /// Derived from SNMPSecurity class.
        /// </summary>
        [DataMember]
        public byte[] EncryptedPrivacyPassword
        {
            get  { return Encrypt(SecurityCfg.PrivacyPassword); }
            set  { SecurityCfg.PrivacyPassword = Decrypt(value); } 
        }

        /// <summary>
        /// Confidential information used by SNMP , it cannot be included in the SNMPCfg
        /// </summary>
        [XmlIgnore]
        public string PrivacyPassword
        {
            get { return SecurityCfg.PrivacyPassword; }
            set { EncryptedPrivacyPassword = Encrypt(value); }
        }

        /// <summary>
        /// SNMPV3 Privacy Protocol  , derived from SNMPSecurity class
        /// </summary>
        [DataMember]
        public PrivacyProtocol PrivacyProtocol
        {
            get { return SecurityCfg.PrivacyProtocol; }
            set { SecurityCfg.PrivacyProtocol = value; }
        }

        /// <summary>
        /// SNMP confidential information used int ProtocolSNMP , it cannot be included in the SNMPCfg
        /// </summary>
        [XmlIgnore]
        public string ReadCommunity
        {
            get { return Decrypt(EncryptedReadCommunity); }
            set { EncryptedReadCommunity = Encrypt(value); }
        }

        /// <summary>
        /// SNMP Read Community with protected string
        /// </summary>
        [DataMember]
        public byte[] EncryptedReadCommunity
        {
            get;
            set;
        }

        /// <summary>
        /// SNMP confidential information used int ProtocolSNMP , it cannot be included in the SNMPCfg
        /// </summary>
        [XmlIgnore]
        public string WriteCommunity
        {
            get { return Decrypt(EncryptedWriteCommunity); }
            set { EncryptedWriteCommunity = Encrypt(value); }
        }

        /// <summary>
        /// SNMP Write Community with protected string
        /// </summary>
        [DataMember]
        public byte[] EncryptedWriteCommunity
        {
            get;
            set;
        }
        /// <summary>
        /// SNMP Version
        /// </summary>
        [DataMember]
        public SnmpVersion SNMPVersion
        {
            get;
            set;
        }

        #endregion
        #region private methods
        
        private byte[] Encrypt(string stringToEncrypt)
        {
           
            byte[] encryptedString = null;
            if (!string.IsNullOrEmpty(stringToEncrypt))
            {
                encryptedString = EncryptStringToBytes(stringToEncrypt, Encoding.Unicode.GetBytes(ENCRYPTED_KEY), Encoding.Unicode.GetBytes(ENCRYPTED_IV));
            }
            return encryptedString;
           
        }

        private string Decrypt(byte[] dataToDecrypt)
        {
            string stringToDecrypt = string.Empty;

            if (dataToDecrypt != null && dataToDecrypt.Length > 0)
            {
                stringToDecrypt = DecryptStringFromBytes(dataToDecrypt, Encoding.Unicode.GetBytes(ENCRYPTED_KEY), Encoding.Unicode.GetBytes(ENCRYPTED_IV));
            }

            return stringToDecrypt;
        }
        #endregion
        #region Encypting

        private static byte[] EncryptStringToBytes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");
            byte[] encrypted;
            // Create an Rijndael object 
            // with the specified key and IV.
            using (Rijndael rijAlg = Rijndael.Create())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption. 
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            streamWriter.Write(plainText);
                        }
                        encrypted = memoryStream.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory stream. 
            return encrypted;
        }

        private static string DecryptStringFromBytes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");
            
            string plaintext = null;
            // Create an Rijndael object 
            // with the specified key and IV 
            using (Rijndael algInstance = Rijndael.Create())
            {
                algInstance.Key = Key;
                algInstance.IV = IV;
                // Create a decrytor to perform the stream transform. 
                ICryptoTransform decryptor = algInstance.CreateDecryptor(algInstance.Key, algInstance.IV);
                // Create the streams used for decryption. 
                using (MemoryStream memoryStream = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader  = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream and place them in a string.
                            plaintext = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }

     
      
        #endregion
        #region Const
        private static string ENCRYPTED_KEY = @"KEY_HOLDER12";       //must be 12 characters (192bit in Unicode)
        private static string ENCRYPTED_IV = @"IV_HOLD8";           //must be 8 characters (128bit in Unicode)
        #endregion Const
    }

    public static class ExtensionMethods
    {
        public static bool Parse(this SNMPSecurity snmpSecurity, out Security security)
        {
            bool returnedValue = false;
            security = new Security();
            if (snmpSecurity != null)
            {
                if (snmpSecurity.AuthentificationProtocol != AuthentificationProtocol.None)
                {
                    security.AuthenticationPassword = snmpSecurity.AuthentificationPassword;
                    security.AuthenticationProtocol = snmpSecurity.AuthentificationProtocol;

                }
                else
                {
                    security.AuthenticationPassword = string.Empty;
                    security.AuthenticationProtocol = Dart.Snmp.AuthenticationProtocol.None;
                }


                if (snmpSecurity.PrivacyProtocol != PrivacyProtocol.None)
                {
                    security.PrivacyPassword = snmpSecurity.PrivacyPassword;
                    security.PrivacyProtocol = snmpSecurity.PrivacyProtocol;
                }
                else
                {
                    security.PrivacyPassword = string.Empty;
                    security.PrivacyProtocol = Dart.Snmp.PrivacyProtocol.None;
                }

                security.Username = snmpSecurity.UserName;
                returnedValue = true;
            }
            return returnedValue;
        }
    }
}
