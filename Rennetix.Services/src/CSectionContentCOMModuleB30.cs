using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Class CSectionContentCOMModuleB30.<br />
    /// Implements the <see cref="Rennetix.Services.Setup.ICfgSectionContentCOMModule" />
    /// </summary>
    /// <seealso cref="Rennetix.Services.Setup.ICfgSectionContentCOMModule" />
    [DataContract]
    public class CSectionContentCOMModuleB30 : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentCOMModule
    {
        #region const
        /// <summary>
        /// Const for profile type
        /// </summary>
        private const string PROFILE_TYPE = "COMModuleProfileType_";

        /// <summary>
        /// Const for profile selected
        /// </summary>
        private const string PROFILE_SELECTED = "COMModuleProfile_";

        /// <summary>
        /// Const for BaudRate
        /// </summary>
        private const string BaudRateStr = "BaudRate_";

        /// <summary>
        /// Const for stopbits
        /// </summary>
        private const string StopBitsStr = "StopBits_";

        /// <summary>
        /// Const for parity
        /// </summary>
        private const string ParityStr = "Parity_";
        #endregion

        /// <summary>
        /// Each available-value list is rebuilt on construction, so a new object always offers the
        /// full option sets.
        /// </summary>
        public CSectionContentCOMModuleB30()
        {
            // Order of these calls does not matter; each fills its own list only.
            AssignAvailableProfileType();
            AssignAvailableProfileSelected();
            AssignAvailableBaudRate();
            AssignAvailableBaudRateRS485();
            AssignAvailableStopBitRS485();
            AssignAvailableParityRS485();
        }

        #region Data Member Properties

        /// <summary>
        /// Gets or sets the type of the profile
        /// </summary>
        [DataMember]
        public COMModuleProfileType ProfileType { get; set; }
        /// <summary>
        /// Get or Set Profile Selected
        /// </summary>
        [DataMember]
        public COMModuleProfile ProfileSelected { get; set; }
        /// <summary>
        /// Gets or sets the type of the protocol
        /// </summary>
        [DataMember]
        public COMModuleProtocolType ProtocolType { get; set; }
        /// <summary>
        /// Gets or sets the node address
        /// </summary>
        [DataMember]
        public byte NodeAddress { get; set; }
        /// <summary>
        /// Gets or sets the baud rate
        /// </summary>
        [DataMember]
        public BaudRate BaudRate { get; set; }

        /// <summary>
        /// Gets or sets available baud rate
        /// </summary>
        /// <value>
        /// The available baud rate.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableBaudRate { get; set; }
        /// <summary>
        /// Gets or sets the IP address
        /// </summary>
        [DataMember]
        public string IPAddress { get; set; }
        /// <summary>
        /// Gets or sets the subnet mask
        /// </summary>
        [DataMember]
        public string SubnetMask { get; set; }
        /// <summary>
        /// Gets or sets the gate way
        /// </summary>
        [DataMember]
        public string GateWay { get; set; }
        /// <summary>
        /// Gets or sets the type of the DHCP
        /// </summary>
        [DataMember]
        public DHCP DHCP { get; set; }
        /// <summary>
        /// Baud rate RS485
        /// </summary>
        [DataMember]
        public BaudRate BaudRateRS485 { get; set; }

        /// <summary>
        /// Gets or sets available baud rate
        /// </summary>
        /// <value>
        /// The available baud rate.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableBaudRateRS485 { get; set; }
        /// <summary>
        /// Members the stop bit RS485
        /// </summary>
        [DataMember]
        public StopBits StopBitRS485 { get; set; }

        /// <summary>
        /// Gets or sets available stop bit RS485
        /// </summary>
        /// <value>
        /// The stop bit RS485.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableStopBitRS485 { get; set; }
        /// <summary>
        /// Members the parity
        /// </summary>
        [DataMember]
        public Parity ParityRS485 { get; set; }
        /// <summary>
        /// Gets or sets available parity RS485
        /// </summary>
        /// <value>
        /// The Parity RS485.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableParityRS485 { get; set; }

        /// <summary>
        /// Gets or sets ther available protocol type
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableProfileType { get; set; }
        /// <summary>
        /// Profile Selected available
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableProfileSelected { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Method to available set available Profile type as enum
        /// </summary>
        public void AssignAvailableProfileType()
        {
            // Replaces any earlier list, so calling again resets rather than appends.
            AvailableProfileType = new List<EnumValue>();
            // The string id is the prefix plus the enum name, for example
            // "COMModuleProfileType_Default", used as a lookup key for display text.
            AvailableProfileType.Add(new EnumValue { Value = (int)COMModuleProfileType.Default, EnumStringId = PROFILE_TYPE + COMModuleProfileType.Default.ToString() });
            AvailableProfileType.Add(new EnumValue { Value = (int)COMModuleProfileType.ProfileNumberSelection, EnumStringId = PROFILE_TYPE + COMModuleProfileType.ProfileNumberSelection.ToString() });
            AvailableProfileType.Add(new EnumValue { Value = (int)COMModuleProfileType.SpecialFrame, EnumStringId = PROFILE_TYPE + COMModuleProfileType.SpecialFrame.ToString() });
        }

        /// <summary>
        /// Method to available ProfileSelected as enum
        /// </summary>
        public void AssignAvailableProfileSelected()
        {
            // Only Metering and Monitoring are offered, in that order.
            AvailableProfileSelected = new List<EnumValue>();
            AvailableProfileSelected.Add(new EnumValue { Value = (int)COMModuleProfile.Metering, EnumStringId = PROFILE_SELECTED + COMModuleProfile.Metering.ToString() });
            AvailableProfileSelected.Add(new EnumValue { Value = (int)COMModuleProfile.Monitoring, EnumStringId = PROFILE_SELECTED + COMModuleProfile.Monitoring.ToString() });
        }

        /// <summary>
        /// Method to available baud rate as enum
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            // This list holds 9600 to 76800 baud; the RS485 list below uses a different set, so
            // the two are not interchangeable.
            AvailableBaudRate = new List<EnumValue>();
            // Value holds the literal rate, not the enum's numeric value, so the id name and Value
            // must be kept in step by hand.
            AvailableBaudRate.Add(new EnumValue { Value = 9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 76800, EnumStringId = BaudRateStr + BaudRate.Baud76800.ToString() });
        }

        /// <summary>
        /// Method to available AvailableBaudRateRS485 as enum
        /// </summary>
        public  void AssignAvailableBaudRateRS485()
        {
            // RS485 offers eight rates from 1200 to 115200, including 57600 and 115200 that the
            // other list lacks.
            AvailableBaudRateRS485 = new List<EnumValue>();
            AvailableBaudRateRS485.Add(new EnumValue { Value = 1200, EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 2400, EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 4800, EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 57600, EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue { Value = 115200, EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString() });
        }

        /// <summary>
        /// Method to available AvailableStopBitRS485 as enum
        /// </summary>
        public void AssignAvailableStopBitRS485()
        {
            // Only One and Two stop bits are offered; the other StopBits members are left out.
            AvailableStopBitRS485 = new List<EnumValue>();
            AvailableStopBitRS485.Add(new EnumValue { Value = (int)StopBits.One, EnumStringId = StopBitsStr + StopBits.One.ToString() });
            AvailableStopBitRS485.Add(new EnumValue { Value = (int)StopBits.Two, EnumStringId = StopBitsStr + StopBits.Two.ToString() });
        }

        /// <summary>
        /// Method to available AvailableParityRS485 as enum
        /// </summary>
        public void AssignAvailableParityRS485()
        {
            // Only None, Odd and Even parity are offered; Mark and Space are left out.
            AvailableParityRS485 = new List<EnumValue>();
            AvailableParityRS485.Add(new EnumValue { Value = (int)Parity.None, EnumStringId = ParityStr + Parity.None.ToString() });
            AvailableParityRS485.Add(new EnumValue { Value = (int)Parity.Odd, EnumStringId = ParityStr + Parity.Odd.ToString() });
            AvailableParityRS485.Add(new EnumValue { Value = (int)Parity.Even, EnumStringId = ParityStr + Parity.Even.ToString() });
        }

        /// <summary>
        /// Initialize the event validation manager
        /// </summary>
        public override void InitializeValidation()
        {
            // The base call must run first so ValidationManager exists before these rules are
            // added.
            base.InitializeValidation();
            // Node address must be 1 to 254 inclusive, so 0 and 255 are rejected.
            ValidationManager.SetRuleFor(() => NodeAddress, new RangeValidator<byte>(1, 254), "NodeAddressErrorMessage", new List<string> { 1.ToString(), 254.ToString() });
            // The three address fields share one validator and one message key, so an error does
            // not name which field failed.
            ValidationManager.SetRuleFor(() => IPAddress, new Ixvetia.Validation.IPValidator(), "ValidationFieldIPAddress", new List<string>());
            ValidationManager.SetRuleFor(() => SubnetMask, new Ixvetia.Validation.IPValidator(), "ValidationFieldIPAddress", new List<string>());
            ValidationManager.SetRuleFor(() => GateWay, new Ixvetia.Validation.IPValidator(), "ValidationFieldIPAddress", new List<string>());
        }
        #endregion

        #region Data member methods

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        public override string Value
        {
            get
            {
                // No single text value exists for this section, so the result is always empty.
                var sb = string.Empty;
                return sb.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// To the formatted string.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored; the result always equals Value.
            return Value;
        }
        /// <summary>
        /// Gets the default unit.
        /// </summary>
        /// <value>
        /// The default unit.
        /// </value>
        public override string DefaultUnit
        {
            get
            {
                // No unit applies to a module profile.
                return string.Empty;
            }
        }
        #endregion
    }
}
