/*
 * Holds the settings of a communication module section: a profile type and profile, a protocol
 * type, a node address, a baud rate, an IP address, subnet mask and gateway, a DHCP setting, and
 * RS485 baud rate, stop bits and parity. All of these are data-contract properties. The
 * constructor fills six option lists. Each entry in a list pairs an enum's integer value with a
 * string id built from a prefix constant and the enum member's name. InitializeValidation adds
 * range and IP-format rules on top of the base class's rules. The formatted-value members report
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
	[DataContract]
	public class CSectionContentCOMModuleB30 : CCfgSectionContentBase, Setup.ICfgSectionContentCOMModule
	{
		#region Constant strings

		/// <summary>
		/// These are the prefixes for EnumStringId, and each list entry's id is the prefix plus the
		/// enum member name; for example, PROFILE_TYPE with COMModuleProfileType.Default gives
		/// "COMModuleProfileType_Default".
		/// </summary>
		const string PROFILE_TYPE = "COMModuleProfileType_";
		const string PROFILE_SELECTED = "COMModuleProfile_";
		const string BaudRateStr = "BaudRate_";
		const string StopBitsStr = "StopBits_";
		const string ParityStr = "Parity_";

		#endregion


		#region Properties

        [DataMember]
        public COMModuleProfileType ProfileType { get; set; }

        [DataMember]
        public COMModuleProfile ProfileSelected { get; set; }

		[DataMember]
		public COMModuleProtocolType ProtocolType { get; set; }


		[DataMember]
		public byte NodeAddress { get; set; }

		[DataMember]
		public BaudRate BaudRate { get; set; }

	    /// <summary>
	    /// These are the choices for BaudRate, filled by AssignAvailableBaudRate; this list and
	    /// AvailableBaudRateRS485 hold different rates, so a rate in one need not appear in the
	    /// other.
	    /// </summary>
	    [DataMember]
        public IList<EnumValue> AvailableBaudRate { get; set; }

        [DataMember]
		public string IPAddress { get; set; }

		[DataMember]
		public string SubnetMask { get; set; }

		[DataMember]
		public string GateWay { get; set; }

        [DataMember]
        public DHCP DHCP { get; set; }

		[DataMember]
		public BaudRate BaudRateRS485 { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableBaudRateRS485 { get; set; }

        [DataMember]
        public StopBits StopBitRS485 { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableStopBitRS485 { get; set; }

        [DataMember]
        public Parity ParityRS485 { get; set; }
        
        [DataMember]
        public IList<EnumValue> AvailableParityRS485 { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableProfileType { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableProfileSelected { get; set; }

		#endregion


        #region Constructors

        /// <summary>
        /// Builds all six option lists; each Assign method replaces its list with a new one, so
        /// calling it again later rebuilds the list without duplicate entries.
        /// </summary>
        public CSectionContentCOMModuleB30()
        {
            AssignAvailableProfileType();
            AssignAvailableProfileSelected();
            AssignAvailableBaudRate();
            AssignAvailableBaudRateRS485();
            AssignAvailableStopBitRS485();
            AssignAvailableParityRS485();
        }

        #endregion


		#region ICfgSectionNode Members

        public void AssignAvailableProfileType()
        {
            AvailableProfileType = new List<EnumValue>();
            // Value holds the enum cast to Int32 and EnumStringId holds the prefixed member name,
            // so the id text changes if an enum member is renamed.
            AvailableProfileType.Add(new EnumValue() { Value = (Int32)COMModuleProfileType.Default, EnumStringId = PROFILE_TYPE + COMModuleProfileType.Default.ToString() });
            AvailableProfileType.Add(new EnumValue() { Value = (Int32)COMModuleProfileType.ProfileNumberSelection, EnumStringId = PROFILE_TYPE + COMModuleProfileType.ProfileNumberSelection.ToString() });
            AvailableProfileType.Add(new EnumValue() { Value = (Int32)COMModuleProfileType.SpecialFrame, EnumStringId = PROFILE_TYPE + COMModuleProfileType.SpecialFrame.ToString() });
        }

        public void AssignAvailableProfileSelected()
        {
            AvailableProfileSelected = new List<EnumValue>();
            AvailableProfileSelected.Add(new EnumValue() { Value = (Int32)COMModuleProfile.Metering, EnumStringId = PROFILE_SELECTED + COMModuleProfile.Metering.ToString() });
            AvailableProfileSelected.Add(new EnumValue() { Value = (Int32)COMModuleProfile.Monitoring, EnumStringId = PROFILE_SELECTED + COMModuleProfile.Monitoring.ToString() });
        }

        public void AssignAvailableBaudRate()
        {
            AvailableBaudRate = new List<EnumValue>();

            // Services.BaudRate names the enum type, and the unqualified BaudRate.Baud9600 also
            // resolves to that enum even though the class has a property with the same name. Only
            // four rates are offered, from 9600 up to 76800; the first entry's id is
            // "BaudRate_Baud9600".
            AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud76800, EnumStringId = BaudRateStr + BaudRate.Baud76800.ToString() });
        }

        public void AssignAvailableBaudRateRS485()
        {
            AvailableBaudRateRS485 = new List<EnumValue>();

            // These are eight RS485 rates from 1200 to 115200; 76800 from the main list is not
            // among them, and the ids share the BaudRate_ prefix with AvailableBaudRate.
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud1200, EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud2400, EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud4800, EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud57600, EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString() });
            AvailableBaudRateRS485.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud115200, EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString() });
        }       

        public void AssignAvailableStopBitRS485()
        {
            AvailableStopBitRS485 = new List<EnumValue>();

            // Only One and Two are offered, which cast to Int32 give 1 and 2 in
            // System.IO.Ports.StopBits; None and OnePointFive are left out.
            AvailableStopBitRS485.Add(new EnumValue() { Value = (Int32)System.IO.Ports.StopBits.One, EnumStringId = StopBitsStr + System.IO.Ports.StopBits.One.ToString() });
            AvailableStopBitRS485.Add(new EnumValue() { Value = (Int32)System.IO.Ports.StopBits.Two, EnumStringId = StopBitsStr + System.IO.Ports.StopBits.Two.ToString() });
        }

        public void AssignAvailableParityRS485()
        {
            AvailableParityRS485 = new List<EnumValue>();

            // None, Odd and Even give Values 0, 1 and 2; Mark and Space from
            // System.IO.Ports.Parity are not offered.
            AvailableParityRS485.Add(new EnumValue() { Value = (Int32)System.IO.Ports.Parity.None, EnumStringId = ParityStr + System.IO.Ports.Parity.None.ToString() });
            AvailableParityRS485.Add(new EnumValue() { Value = (Int32)System.IO.Ports.Parity.Odd, EnumStringId = ParityStr + System.IO.Ports.Parity.Odd.ToString() });
            AvailableParityRS485.Add(new EnumValue() { Value = (Int32)System.IO.Ports.Parity.Even, EnumStringId = ParityStr + System.IO.Ports.Parity.Even.ToString() });
        }

        public override void InitializeValidation()
        {
            // The base rules run first, so the rules below are added to whatever the base class
            // registers. The NodeAddress bounds 1 and 254 go to the validator and are also passed
            // as strings as arguments for its message.
            base.InitializeValidation();

            // NodeAddress validation.
            ValidationManager.SetRuleFor(() => NodeAddress, new RangeValidator<byte>(1, 254), "NodeAddressErrorMessage", new List<String> { 1.ToString(), 254.ToString() });

            // IPAddress Validation.
            ValidationManager.SetRuleFor(() => IPAddress, new IPValidator(), "ValidationFieldIPAddress", new List<String>());
            // SubnetMask and GateWay reuse the IP validator and the same message id with no
            // message arguments, so all three address fields report under one message id.
            ValidationManager.SetRuleFor(() => SubnetMask, new IPValidator(), "ValidationFieldIPAddress", new List<String>());
            // No rule is set here for the baud rates, stop bits, parity, DHCP, protocol or profile
            // fields.
            ValidationManager.SetRuleFor(() => GateWay, new IPValidator(), "ValidationFieldIPAddress", new List<String>());
        }

        #endregion

        #region IFormattedValue Members

        /// <summary>
        /// Returns an empty string regardless of the settings; ToFormattedString ignores its format
        /// and provider and returns this same value.
        /// </summary>
        public override string Value
        {
			get
			{
				return string.Empty.ToString(CultureInfo.InvariantCulture);
			}
        }

        public override string ToFormattedString(String format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Reports no unit and always returns an empty string.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
