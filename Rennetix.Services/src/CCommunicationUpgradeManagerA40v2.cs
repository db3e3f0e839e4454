using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.Runtime.Serialization;
using System;
using System.IO.Ports;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Communication section with serial settings (address, baud rate, stop bits, parity) and
    /// network settings (DHCP, IP, mask, gateway). It adds no validation rules of its own.
    /// </summary>
    [DataContract]
    public class CSectionContentCommunication : CCfgSectionContentBase, ICfgSectionContentCommunication
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public CSectionContentCommunication()
        {
        }

        /// <summary>
        /// A byte, so the address is limited to 0 to 255 by the type alone.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Property to set or get the SlaveAddress, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public byte DeviceAddress { get; set; }

        /// <summary>
        /// Any int is accepted here; no baud-rate rule is set in this class.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Property to set or get the BaudRate, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public int BaudRate { get; set; }

        /// <summary>
        /// Uses System.IO.Ports.StopBits, so the serialized value is that enum's member.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Property to set or get the StopBits, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public StopBits StopBit { get; set; }

        [DataMember]
        /// <summary>
        /// Property to set or get the Parity, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public Parity Parity { get; set; }

        /// <summary>
        /// Property to set or get the DHCP, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        [DataMember]
        public DHCP DHCP { get; set; }

        /// <summary>
        /// Kept as plain text. This class applies no address format check.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Property to set or get the IPAddress, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Kept as plain text. This class applies no address format check.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Property to set or get the SubnetMask, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public string SubnetMask { get; set; }

        /// <summary>
        /// Kept as plain text. This class applies no address format check.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Property to set or get the GateWay, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public string GateWay { get; set; }

        /// <summary>
        /// Property to convert current object to a string value
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                return strValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Property to get DefaultUnit of Setup section
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Used to convert an object to a formatted string based on a provider.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns>The formatted string that represents the object.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }


    /// <summary>
    /// A device variant that adds no fields or rules. Validation is whatever the base provides.
    /// </summary>
    public class CSectionContentCommunicationA40v2 : CSectionContentCommunication
    {
        public CSectionContentCommunicationA40v2():base()
        {
        }

        /// <summary>
        /// Only forwards to the base, so the variant keeps the base rule set.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}
