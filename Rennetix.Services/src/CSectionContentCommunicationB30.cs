using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// strat comm B30
    /// </summary>
    /// <seealso cref="Rennetix.Services.Setup.ICfgSectionContentCommunication" />
    [DataContract]
    public class CSectionContentCommunicationB30 : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentCommunication
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public CSectionContentCommunicationB30()
        {
            // The three lists are filled on construction; AvailableChannelSelected is not set here
            // and stays null until assigned or deserialized.
            AssignAvailableBaudRate();
            AssignAvailableParity();
            AssignAvailableStopBit();
        }
        #endregion
        #region public properties

        #region AvailableProperties
        /// <summary>
        /// available stopbit
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableStopBit { get; set; }

        /// <summary>
        /// available parity
        /// </summary>
        /// <value>
        /// The available parity.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableParity { get; set; }

        /// <summary>
        /// available baud rate
        /// </summary>
        /// <value>
        /// The available baud rate.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableBaudRate { get; set; }

        /// <summary>
        /// List of available Channels
        /// </summary>
        /// <value>
        /// The available Channels.
        /// </value>
        [DataMember]
        public IList<int> AvailableChannelSelected { get; set; }
        #endregion

        #region Data Member
        /// <summary>
        /// Gets or sets the comm address.
        /// </summary>
        /// <value>
        /// The comm address.
        /// </value>
        [DataMember]
        public byte CommunicationSlaveAddress { get; set; }

        /// <summary>
        /// Gets or sets the comm baud rate.
        /// </summary>
        /// <value>
        /// The comm baud rate.
        /// </value>
        [DataMember]
        public BaudRate CommunicationBaudRate { get; set; }

        /// <summary>
        /// Gets or sets the comm stop bit.
        /// </summary>
        /// <value>
        /// The comm stop bit.
        /// </value>
        [DataMember]
        public StopBits CommunicationStopBit { get; set; }

        /// <summary>
        /// Gets or sets the comm parity.
        /// </summary>
        /// <value>
        /// The comm parity.
        /// </value>
        [DataMember]
        public Parity CommunicationParity { get; set; }

        /// <summary>
        /// Gets or sets the communication mode.
        /// </summary>
        /// <value>
        /// The communication mode.
        /// </value>
        [DataMember]
        public CommunicationType CommunicationMode { get; set; }

        /// <summary>
        /// Currently selected Channel
        /// </summary>
        /// <value>
        /// The Channel selected.
        /// </value>
        [DataMember]
        public int ChannelSelected { get; set; }

        /// <summary>
        /// Gets or sets the Subnetwork.
        /// </summary>
        /// <value>
        /// The Subnetwork.
        /// </value>
        [DataMember]
        public int SubNetwork { get; set; }
        /// <summary>
        /// Assign available stop bit as enum
        /// </summary>
        public void AssignAvailableStopBit()
        {
            // Replaces any earlier list; only One and Two stop bits are offered.
            AvailableStopBit = new List<EnumValue>();
            AvailableStopBit.Add(new EnumValue { Value = (int)StopBits.One, EnumStringId = StopBitsStr + StopBits.One.ToString() });
            AvailableStopBit.Add(new EnumValue { Value = (int)StopBits.Two, EnumStringId = StopBitsStr + StopBits.Two.ToString() });
        }

        /// <summary>
        /// Assign available parity as enum
        /// </summary>
        public void AssignAvailableParity()
        {
            // Only None, Odd and Even parity are offered, in that order.
            AvailableParity = new List<EnumValue>();
            AvailableParity.Add(new EnumValue { Value = (int)Parity.None, EnumStringId = ParityStr + Parity.None.ToString() });
            AvailableParity.Add(new EnumValue { Value = (int)Parity.Odd, EnumStringId = ParityStr + Parity.Odd.ToString() });
            AvailableParity.Add(new EnumValue { Value = (int)Parity.Even, EnumStringId = ParityStr + Parity.Even.ToString() });
        }

        /// <summary>
        /// Assign available baudrate as enum
        /// </summary>
        public  void AssignAvailableBaudRate()
        {
            // Eight rates from 1200 to 115200; Value holds the literal rate, so it must match the
            // enum name in the id.
            AvailableBaudRate = new List<EnumValue>();
            // The id is prefix plus enum name, for example "BaudRate_Baud1200".
            AvailableBaudRate.Add(new EnumValue { Value = 1200, EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 2400, EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 4800, EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 57600, EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = 115200, EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString() });
        }

        /// <summary>
        /// Initialize the event validation manager
        /// </summary>
        public override void InitializeValidation()
        {
            // The base call must run first so ValidationManager exists before these rules are
            // added.
            base.InitializeValidation();
            // The slave address must be 1 to 247 inclusive, narrower than the 1 to 254 used for
            // the module node address.
            ValidationManager.SetRuleFor(() => CommunicationSlaveAddress, new RangeValidator<byte>(1, 247), "SlaveAddressErrorMessage", new List<string> { 1.ToString(), 247.ToString() });
            // SubNetwork must be 0 to 255 inclusive, the range of one byte, though it is held as
            // an int.
            ValidationManager.SetRuleFor(() => SubNetwork, new RangeValidator<int>(0, 255), "SubNetworkErrorMessage", new List<string> { 0.ToString(), 255.ToString() });
        }
        #endregion

        #endregion

        #region static const
        /// <summary>
        /// Const for stopbits
        /// </summary>
        protected const string StopBitsStr = "StopBits_";

        /// <summary>
        /// Const for BaudRate
        /// </summary>
        protected const string BaudRateStr = "BaudRate_";

        /// <summary>
        /// Const for parity
        /// </summary>
        protected const string ParityStr = "Parity_";
        #endregion

        #region public methods

        #region value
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
                // This section has no single text value, so the result is always empty.
                var sb = string.Empty;
                return sb.ToString(CultureInfo.InvariantCulture);
            }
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
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a formatted string from the object.
        /// </summary>
        /// <param name="format">The target format.</param>
        /// <param name="provider">The format provider.</param>
        /// <returns>The formatted string.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored; the result always equals Value.
            return Value;
        }
        #endregion

        #endregion
    }
}
