using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// A list of auto detection devices, these devices might not be assigned in system as Diris Modbus device,
    /// and does not have an IP address assigned to them, these devices are usually slaves of a Diris modbus device.
    /// Diris Modbus device in this case is the master.
    /// </summary>
    [DataContract]
    public class CAutoDetectionDevices : CValue, ICfgSectionContentAutoDetectionDevices
    {
        /// <summary>
        /// Devices starts as an empty list rather than null. A new instance does not ask for a
        /// detection run until IsDoAutoDetection is set to true.
        /// </summary>
        public CAutoDetectionDevices()
        {
            Devices = new List<CAutoDetectionDevice>();
            IsDoAutoDetection = false;
        }

        /// <summary>
        /// A list of devices , these devices might not be assigned in system as Diris Modbus device,
        /// and does not have an IP address assigned to them, these devices are usually slaves of a Diris modbus device.
        /// Diris Modbus device in this case is the master.
        /// </summary>
        [DataMember]
        public List<CAutoDetectionDevice> Devices
        {
            get;
            set;
        }

        /// <summary>
        /// When an detection device is inside a different network than the one of the machine 
        /// an IP Address should be given to this device, as any system, this IP address should be unique.
        /// When this flag is set, the system will end up sending a new IP Address to the device that particpated in detection process.
        /// </summary>
        [DataMember]
        public bool IsSendNewAddressRequired { get; set; }

        /// <summary>
        /// Do a new auto detection process by sending generic request to devices
        /// </summary>
        [DataMember]
        public bool IsDoAutoDetection { get; set; }

        #region ICfgSectionContentAutoDetectionDevices Members

        #region IValue Members

        /// <summary>
        /// There is no scalar value here, so the value text is always empty.
        /// </summary>
        public override string Value
        {
            get
            {
                string strUnit = string.Empty;
                return strUnit.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #endregion

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The format and the provider are ignored. The result is always the empty value text.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }  
}
