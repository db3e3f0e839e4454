/*
 * Holds one Ethernet section's settings: DHCP mode, IP address, subnet mask, gateway, HTTP port, a
 * serial link's baud rate, stop bits and parity, and a slave id. The constructor fills three lists
 * of EnumValue entries that offer the selectable serial settings. Each entry pairs a number with a
 * string id made from a prefix and an enum member name. InitializeValidation adds format checks
 * for the three address strings and a range for the slave id. The IGeneric members report no text.
 */
using Ixvetia.Validation;

using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.IO.Ports;
    using System;
    using System.Globalization;

    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentEthernetNewA40 : CCfgSectionContentBase, ICfgSectionContentEthernet
    {
        #region <Properties>

        #endregion <Properties>

        #region <Constructor>

        /// <summary>
        /// The option lists are filled here, so a newly constructed object always offers them.
        /// DataContractSerializer does not run the constructor on deserialization; in that case the
        /// lists come from the serialized data, since they are data members too.
        /// </summary>
        public CSectionContentEthernetNewA40()
            : base()
        {
            AssignAvailableBaudRate();
            AssignAvailableParity();
            AssignAvailableStopBit();
        }

        #endregion <Constructor>

        #region < DataMembers >

        [System.Runtime.Serialization.DataMemberAttribute]
        public Rennetix.Services.DHCP DHCP
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string IPAddress
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string SubnetMask
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string GateWay
        {
            get;
            set;
        }

        /// <summary>
        /// InitializeValidation sets no rule for the port, so any int value is kept.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int HTTPPort
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Rennetix.Services.BaudRate CommunicationBaudRate
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public StopBits CommunicationStopBit
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Parity CommunicationParity
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public byte SlaveID
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public IList<EnumValue> AvailableStopBit
        { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public IList<EnumValue> AvailableParity
        { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public IList<EnumValue> AvailableBaudRate
        { get; set; }

        #endregion

        #region <Methods>

        /// <summary>
        /// These prefixes are joined to enum member names to form EnumStringId values. For example,
        /// StopBitsStr plus StopBits.One gives "StopBits_One".
        /// </summary>
        protected const string StopBitsStr = "StopBits_";

        protected const string BaudRateStr = "BaudRate_";

        protected const string ParityStr = "Parity_";

        /// <summary>
        /// Replaces the list rather than extending it, so calling this again still leaves exactly
        /// two entries. Values 1 and 2 equal the numeric values of StopBits.One and StopBits.Two.
        /// </summary>
        public void AssignAvailableStopBit()
        {
            AvailableStopBit = new List<EnumValue>();
            AvailableStopBit.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = StopBitsStr + StopBits.One.ToString(),
            });
            AvailableStopBit.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = StopBitsStr + StopBits.Two.ToString(),
            });
        }

        /// <summary>
        /// Values 0, 1 and 2 equal the numeric values of Parity.None, Odd and Even. The ids read
        /// "Parity_None", "Parity_Odd" and "Parity_Even". Each call builds a new list.
        /// </summary>
        public void AssignAvailableParity()
        {
            AvailableParity = new List<EnumValue>();
            AvailableParity.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = ParityStr + Parity.None.ToString(),
            });
            AvailableParity.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = ParityStr + Parity.Odd.ToString(),
            });
            AvailableParity.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = ParityStr + Parity.Even.ToString(),
            });
        }

        /// <summary>
        /// Offers eight rates from 1200 to 115200. Each Value is the rate in baud, and its id is
        /// the prefix plus the BaudRate member name, such as "BaudRate_Baud9600" for 9600. A new
        /// list replaces the old one on each call.
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            AvailableBaudRate = new List<EnumValue>();
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 1200,
                EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 2400,
                EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 4800,
                EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 9600,
                EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 19200,
                EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 38400,
                EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 57600,
                EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString(),
            });
            AvailableBaudRate.Add(new EnumValue()
            {
                Value = 115200,
                EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString(),
            });
        }

        /// <summary>
        /// The three address strings share one IP validator and message key with no arguments.
        /// SlaveID must be 1 through 247, so 0 or 248 fails; the bounds are passed along as
        /// strings.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor<string>(() => IPAddress, new IPValidator(), "ValidationFieldIPAddress", new List<string>());
            ValidationManager.SetRuleFor<string>(() => SubnetMask, new IPValidator(), "ValidationFieldIPAddress", new List<string>());
            ValidationManager.SetRuleFor<string>(() => GateWay, new IPValidator(), "ValidationFieldIPAddress", new List<string>());
            ValidationManager.SetRuleFor<byte>(() => SlaveID, new RangeValidator<byte>(1, 247), "SlaveAddressErrorMessage", new List<string>() { ((byte)1).ToString(), ((byte)247).ToString() });
        }

        #region IGeneric

        /// <summary>
        /// Always yields an empty string, because converting an empty string with the invariant
        /// culture gives an empty string.
        /// </summary>
        public override string Value
        {
            get
            {
                string Result = string.Empty;

                return Result.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The format and provider are ignored; the result is Value, which is empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

        #endregion

    }
}
