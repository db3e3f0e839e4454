using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Concrete Class, ethernet Section Config Content definition for product G50.
    /// </summary>
    [DataContract]
    public class CSectionContentEthernetG50 : CCfgSectionContentBase, ICfgSectionContentEthernet
    {
        #region Fields

        /// <summary>
        /// The prefixes are joined with the enum member name to form EnumStringId, e.g. "StopBits_"
        /// + StopBits.One gives "StopBits_One"; renaming a prefix or an enum member changes every
        /// id built from it.
        /// </summary>
        protected const string StopBitsStr = "StopBits_";
        protected const string BaudRateStr = "BaudRate_";
        protected const string ParityStr = "Parity_";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentEthernetG50"/> class.
        /// </summary>
        public CSectionContentEthernetG50()
        {
            // The option lists are filled here so a freshly built instance already offers its baud
            // rates, parities and stop bits before any value is selected.
            AssignAvailableBaudRate();
            AssignAvailableParity();
            AssignAvailableStopBit();
        }

        #region Properties

        #region ICfgSectionContentEthernet Members

        /// <summary>
        /// Gets or sets the DHCP.
        /// </summary>
        /// <value>The DHCP.</value>
        [DataMember]
        public DHCP DHCP
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        [DataMember]
        public string IPAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        /// <value>The subnet mask.</value>
        [DataMember]
        public string SubnetMask
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the gate way.
        /// </summary>
        /// <value>The gate way.</value>
        [DataMember]
        public string GateWay
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the communication baud rate.
        /// </summary>
        /// <value>The communication baud rate.</value>
        [DataMember]
        public BaudRate CommunicationBaudRate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the communication stop bit.
        /// </summary>
        /// <value>The communication stop bit.</value>
        [DataMember]
        public StopBits CommunicationStopBit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the communication parity.
        /// </summary>
        /// <value>The communication parity.</value>
        [DataMember]
        public Parity CommunicationParity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the slave ID.
        /// </summary>
        /// <value>The slave ID.</value>
        [DataMember]
        public byte SlaveID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        [DataMember]
        public int Timeout
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the retry.
        /// </summary>
        /// <value>The retry.</value>
        [DataMember]
        public int Retry
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the turn about delay.
        /// </summary>
        /// <value>The turn about delay.</value>
        [DataMember]
        public int TurnAboutDelay
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the available stop bit.
        /// </summary>
        /// <value>The available stop bit.</value>
        [DataMember]
        public IList<EnumValue> AvailableStopBit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the available parity.
        /// </summary>
        /// <value>The available parity.</value>
        [DataMember]
        public IList<EnumValue> AvailableParity
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the available baud rate.
        /// </summary>
        /// <value>The available baud rate.</value>
        [DataMember]
        public IList<EnumValue> AvailableBaudRate
        {
            get;
            set;
        }

        /// <summary>
        /// Assigns the available stop bit.
        /// </summary>
        public void AssignAvailableStopBit()
        {
            AvailableStopBit = new List<EnumValue>();
            // Only One and Two stop bits are offered; other StopBits members are left out of the
            // selectable list.
            AvailableStopBit.Add(new EnumValue { Value = (int)StopBits.One, EnumStringId = StopBitsStr + StopBits.One.ToString() });
            AvailableStopBit.Add(new EnumValue { Value = (int)StopBits.Two, EnumStringId = StopBitsStr + StopBits.Two.ToString() });
        }

        /// <summary>
        /// Assigns the available parity.
        /// </summary>
        public void AssignAvailableParity()
        {
            AvailableParity = new List<EnumValue>();
            // Each option stores the enum's integer value alongside an id string, so the list
            // order here is the order the options are offered in.
            AvailableParity.Add(new EnumValue { Value = (int)Parity.None, EnumStringId = ParityStr + Parity.None.ToString() });
            AvailableParity.Add(new EnumValue { Value = (int)Parity.Odd, EnumStringId = ParityStr + Parity.Odd.ToString() });
            AvailableParity.Add(new EnumValue { Value = (int)Parity.Even, EnumStringId = ParityStr + Parity.Even.ToString() });
        }

        /// <summary>
        /// Assigns the available baud rate.
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            AvailableBaudRate = new List<EnumValue>();
            // Eight rates from 1200 to 115200 are offered; rates not listed here cannot be picked
            // from this section.
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud1200, EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud2400, EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud4800, EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud57600, EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud115200, EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString() });
        }

        #endregion

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // The base rules are set up first, then this section's field rules are added.
            base.InitializeValidation();
            // The same IPValidator and message key are used for the address, mask and gateway, and
            // the argument list is empty, so the message receives no bounds.
            ValidationManager.SetRuleFor(() => IPAddress, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            ValidationManager.SetRuleFor(() => SubnetMask, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            ValidationManager.SetRuleFor(() => GateWay, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            // Timeout and TurnAboutDelay are held as int but limited to 0 through 65535; the
            // bounds are passed as strings so the message can show them.
            ValidationManager.SetRuleFor(() => Timeout, new RangeValidator<int>(0, 65535), "TimeOutErrorMessage", new List<string> { 0.ToString(), 65535.ToString() });
            // Retry is limited to 0 through 255.
            ValidationManager.SetRuleFor(() => Retry, new RangeValidator<int>(0, 255), "RetryErrorMessage", new List<string> { 0.ToString(), 255.ToString() });
            ValidationManager.SetRuleFor(() => TurnAboutDelay, new RangeValidator<int>(0, 65535), "TurnAboutDelayErrorMessage", new List<string> { 0.ToString(), 65535.ToString() });
            // SlaveID is a byte, so the rule narrows its 0–255 storage range to 1 through 247; 0
            // is rejected.
            ValidationManager.SetRuleFor(() => SlaveID, new RangeValidator<byte>(1, 247), "SlaveAddressErrorMessage", new List<string> { 1.ToString(), 247.ToString() });
        }

        #endregion

        #region IValue Members

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public override string Value
        {
            get
            {
                // Value is always an empty string for this section, so ToFormattedString also
                // returns empty regardless of format or provider.
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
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
            // The format and provider arguments are ignored.
            return this.Value;
        }

        #endregion
    }
}
