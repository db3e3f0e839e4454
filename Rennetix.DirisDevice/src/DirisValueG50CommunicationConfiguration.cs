/*
 * Shared base for the G50 Ethernet, SNTP server and SMTP client sections. It holds the ModBus
 * register addresses of the email settings and the key names of the LAN node values. The derived
 * classes only choose which section content object serves as the service value.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Handles the Communication configuration - Ethernet/SMTP/SNTP
    /// </summary>
    public class DirisValueG50CommunicationConfiguration : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// Register addresses of the email settings, given in decimal.
        /// </summary>
        protected const ushort addressEmailAuthenticationType = 31112;

        protected const ushort addressEmailAccount = 31441;

        protected const ushort addressEmailRecipientList = 31602;

        protected const ushort addressEmailPassword = 31155;

        protected const ushort addressAlarmMessageEmailObject = 29841;

        protected const ushort addressTestMessageEmailObject = 29792;

        //For Ethernet
        protected const string macAddressLanNodeKeyName = "MacAddress";
        /// <summary>
        /// Key names of the Ethernet values in the LAN node: address, mask, DHCP flag and the two
        /// DNS servers.
        /// </summary>
        protected const string ipAddressLanNodeKeyName = "IPAddress";
        protected const string maskAddressLanNodeKeyName = "MaskAddress";
        /// <summary>
        /// to be used for Gateway
        /// </summary>
        protected const string gatewayAddressLanNodeKeyName = "GatewayAddress";
        protected const string isDHCPActiveLanNodeKeyName = "IsDHCPActive";
        protected const string DNS1AddressLanNodeKeyName = "DNS1Address";
        protected const string DNS2AddressLanNodeKeyName = "DNS2Address";

        //For SNTP
        protected const string isSNTPLanNodeKeyName = "IsRequestSNTP";
        /// <summary>
        /// Key names of the SNTP request flag and SNTP server address.
        /// </summary>
        protected const string sNTPAddressLanNodeKeyName = "SNTPAddress";

        /// <summary>
        /// Key names of the SMTP server, the alarm and test message subjects, the port, the first
        /// recipient and the authentication type.
        /// </summary>
        protected const string SMTPEmailServerAddressLanNodeKeyName = "SMTPEmailServerAddress";
        protected const string SMTPAlarmMessageEmailObjectAddressLanNodeKeyName = "SMTPAlarmMessageEmailObjectAddress";
        protected const string SMTPTestMessageEmailObjectAddressLanNodeKeyName = "SMTPTestMessageEmailObjectAddress";
        protected const string SMTPPortConfigAddressLanNodeKeyName = "SMTPPortConfigAddress";
        protected const string RecipientList1AddressLanNodeKeyName = "RecipientList1Address";
        protected const string SMTPAuthenticationTypeLanNodeKeyName = "SMTPAuthenticationType";



        /// <summary>
        /// Only forwards the XML node to the base configuration class.
        /// </summary>
        public DirisValueG50CommunicationConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
        }
    }
}
