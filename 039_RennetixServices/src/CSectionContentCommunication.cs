/*
 * Holds a communication settings section as data-contract members: a device address, serial line
 * settings using the System.IO.Ports StopBits and Parity types, and DHCP and IP addressing
 * strings. The section has no single value of its own, so Value, DefaultUnit and ToFormattedString
 * all yield the empty string, and CSectionContentCommunicationATySP reuses the whole section
 * unchanged.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using System.IO.Ports;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{    
    [DataContract]
    public class CSectionContentCommunication : CCfgSectionContentBase, ICfgSectionContentCommunication
    {
        #region Public properties
        [DataMember]
        public byte DeviceAddress { get; set; }

        [DataMember]
        public int BaudRate { get; set; }

        [DataMember]
        public StopBits StopBit { get; set; }

        [DataMember]
        public Parity Parity { get; set; }

        [DataMember]
        public DHCP DHCP { get; set; }
        
        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string SubnetMask { get; set; }

        [DataMember]
        public string GateWay { get; set; }
        #endregion Public properties

        #region  ICfgSectionChild Members

        public override string Value
        {
            get
            {
                // Value is always the empty string, and the invariant-culture ToString leaves it
                // unchanged.
                string strValue = string.Empty;
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion ICfgSectionChild Members
    }

    [DataContract]
    public class CSectionContentCommunicationATySP : CSectionContentCommunication
    {
        #region Public methods
        /// <summary>
        /// Adds no rules of its own, so this variant validates exactly as the base section does.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        } 
        #endregion Public methods
    }
}
