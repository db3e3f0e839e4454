/*
 * Holds the network and serial settings of one configuration section as data-contract members,
 * together with the lists of choices a caller can offer for baud rate, parity and stop bits. The
 * constructor fills those three lists, and each Assign method rebuilds its list from scratch, so a
 * new instance always exposes all three. InitializeValidation registers address and range rules on
 * top of the base class rules through the inherited ValidationManager. The text members that the
 * base class requires all return an empty string, so this section has no single display value.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO.Ports;
    using System.Runtime.Serialization;
    using Setup;
    using Ixvetia.Validation;

    [DataContract]
    public class CSectionContentEthernetG50 : CCfgSectionContentBase, ICfgSectionContentEthernet
    {
        /// <summary>
        /// Prefix for each stop-bit option's string id; appending the enum member name gives ids
        /// such as StopBits_One.
        /// </summary>
        protected const string StopBitsStr = "StopBits_";

        /// <summary>
        /// Prefix for baud-rate string ids, giving for example BaudRate_Baud9600.
        /// </summary>
        protected const string BaudRateStr = "BaudRate_";

        /// <summary>
        /// Prefix for parity string ids, giving for example Parity_Even.
        /// </summary>
        protected const string ParityStr = "Parity_";

        public CSectionContentEthernetG50()
        {
            this.AssignAvailableBaudRate();
            this.AssignAvailableParity();
            this.AssignAvailableStopBit();
        }

        [DataMember]
        public DHCP DHCP { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string SubnetMask { get; set; }

        [DataMember]
        public string GateWay { get; set; }

        [DataMember]
        public int HTTPPort { get; set; }

        /// <summary>
        /// Gets or sets the modbus communication baud rate.
        /// </summary>
        [DataMember]
        public BaudRate CommunicationBaudRate { get; set; }

        /// <summary>
        /// Gets or sets the modbus communication stop bit.
        /// </summary>
        [DataMember]
        public StopBits CommunicationStopBit { get; set; }

        /// <summary>
        /// Gets or sets the modbus communication parity.
        /// </summary>
        [DataMember]
        public Parity CommunicationParity { get; set; }

        [DataMember]
        public byte SlaveID { get; set; }

        [DataMember]
        public int Timeout { get; set; }

        [DataMember]
        public int Retry { get; set; }

        [DataMember]
        public int TurnAboutDelay { get; set; }
        
        /// <summary>
        /// Each entry pairs an enum's integer value with a string id; because these lists are data
        /// members, they are serialized along with the settings.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableStopBit { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableParity { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableBaudRate { get; set; }

        /// <summary>
        /// Assigns a new list each time, so repeated calls replace the entries instead of
        /// duplicating them. Only StopBits.One (1) and StopBits.Two (2) are offered; None and
        /// OnePointFive are left out.
        /// </summary>
        public void AssignAvailableStopBit()
        {
            this.AvailableStopBit = new List<EnumValue>();
            this.AvailableStopBit.Add(new EnumValue()
            {
                Value = (int)StopBits.One,
                EnumStringId = StopBitsStr + StopBits.One.ToString()
            });
            this.AvailableStopBit.Add(new EnumValue()
            {
                Value = (int)StopBits.Two,
                EnumStringId = StopBitsStr + StopBits.Two.ToString()
            });
        }

        /// <summary>
        /// Uses the same pattern for parity: None, Odd and Even (0, 1 and 2 in
        /// System.IO.Ports.Parity) are listed, while Mark and Space are not.
        /// </summary>
        public void AssignAvailableParity()
        {
            this.AvailableParity = new List<EnumValue>();
            this.AvailableParity.Add(new EnumValue()
            {
                Value = (int)Parity.None,
                EnumStringId = ParityStr + Parity.None.ToString()
            });
            this.AvailableParity.Add(new EnumValue()
            {
                Value = (int)Parity.Odd,
                EnumStringId = ParityStr + Parity.Odd.ToString()
            });
            this.AvailableParity.Add(new EnumValue()
            {
                Value = (int)Parity.Even,
                EnumStringId = ParityStr + Parity.Even.ToString()
            });
        }

        /// <summary>
        /// Builds eight options in ascending order, from 1200 to 115200. Each Value is the BaudRate
        /// enum member cast to int.
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            this.AvailableBaudRate = new List<EnumValue>();
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud1200,
                EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud2400,
                EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud4800,
                EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud9600,
                EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud19200,
                EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud38400,
                EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud57600,
                EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString()
            });
            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)BaudRate.Baud115200,
                EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString()
            });
        }

        public override void InitializeValidation()
        {
            // The base rules are registered first, and the rules below are added to the same
            // ValidationManager.
            base.InitializeValidation();
            // IPAddress, SubnetMask and GateWay each get their own IPValidator but share one
            // message key, and each passes an empty list of strings.
            this.ValidationManager.SetRuleFor(() => this.IPAddress, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            this.ValidationManager.SetRuleFor(() => this.SubnetMask, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            this.ValidationManager.SetRuleFor(() => this.GateWay, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            // Timeout and TurnAboutDelay are checked against 0 to 65535 and Retry against 0 to
            // 255. Each bound is also passed as a string next to the message key, for example "0"
            // and "65535".
            this.ValidationManager.SetRuleFor(() => this.Timeout, new RangeValidator<int>(0, 65535), "TimeOutErrorMessage", new List<string> { 0.ToString(), 65535.ToString() });
            this.ValidationManager.SetRuleFor(() => this.Retry, new RangeValidator<int>(0, 255), "RetryErrorMessage", new List<string> { 0.ToString(), 255.ToString() });
            this.ValidationManager.SetRuleFor(() => this.TurnAboutDelay, new RangeValidator<int>(0, 65535), "TurnAboutDelayErrorMessage", new List<string> { 0.ToString(), 65535.ToString() });
            // SlaveID is a byte, so it can never exceed 255. The rule narrows it to 1 to 247, so
            // values such as 0 or 248 fail.
            this.ValidationManager.SetRuleFor(() => this.SlaveID, new RangeValidator<byte>(1, 247), "SlaveAddressErrorMessage", new List<string> { 1.ToString(), 247.ToString() });
        }

        /// <summary>
        /// Always empty, because ToString with a culture on a string returns that same string, so
        /// the invariant culture changes nothing.
        /// </summary>
        public override string Value
        {
            get
            {
                var val = string.Empty;
                return val.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, which is empty.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
