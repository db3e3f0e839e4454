/*
 * Holds a slave serial link's baud rate, stop bits and parity, together with the lists of values
 * offered for each. The constructor fills the three lists with EnumValue entries. Each entry pairs
 * a number with a string id built from a prefix and an enum member name. No validation rules are
 * added here, and the IGeneric members return empty text.
 */
using Ixvetia.Validation;

using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.IO.Ports;
    using System;
    using System.Runtime.Serialization;
    using System.Globalization;
    [DataContract]
    public class CSectionContentSlaveCommunication : CCfgSectionContentBase, ICfgSectionContentCommunication
    {
        #region <Properties>

        #endregion <Properties>

        #region <Constructor>

        /// <summary>
        /// DataContractSerializer does not run this constructor on deserialization; the lists then
        /// come from the serialized data, since they are data members.
        /// </summary>
        public CSectionContentSlaveCommunication()
            : base()
        {
            AssignAvailableBaudRate();
            AssignAvailableSlaveParity();
            AssignAvailableSlaveStopBit();
        }

        #endregion <Constructor>

        #region < DataMembers >

        /// <summary>
        /// The property and its option list are set independently, and no code here checks one
        /// against the other.
        /// </summary>
        [DataMember]
        public BaudRate SlaveBaudRate
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSlaveBaudRate
        { get; set; }

        [DataMember]
        public StopBits SlaveStopBit
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSlaveStopBit
        { get; set; }

        [DataMember]
        public Parity SlaveParity
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSlaveParity
        { get; set; }

        #endregion

        #region <Methods>

        #region IGeneric

        /// <summary>
        /// Always empty, because converting an empty string with the invariant culture gives an
        /// empty string. ToFormattedString returns this value and ignores its arguments.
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

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

        /// <summary>
        /// Prefixes for the EnumStringId values. For example, ParityStr plus Parity.Odd gives
        /// "Parity_Odd".
        /// </summary>
        protected const string StopBitsStr = "StopBits_";

        protected const string BaudRateStr = "BaudRate_";

        protected const string ParityStr = "Parity_";
        
        /// <summary>
        /// Offers five rates, 9600 to 115200, fewer than the Ethernet section's eight. Each call
        /// replaces the list, so repeated calls still leave five entries. Value is the rate, and
        /// the id looks like "BaudRate_Baud19200".
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            AvailableSlaveBaudRate = new List<EnumValue>();
            AvailableSlaveBaudRate.Add(new EnumValue()
            {
                Value = 9600,
                EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString(),
            });
            AvailableSlaveBaudRate.Add(new EnumValue()
            {
                Value = 19200,
                EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString(),
            });
            AvailableSlaveBaudRate.Add(new EnumValue()
            {
                Value = 38400,
                EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString(),
            });
            AvailableSlaveBaudRate.Add(new EnumValue()
            {
                Value = 57600,
                EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString(),
            });
            AvailableSlaveBaudRate.Add(new EnumValue()
            {
                Value = 115200,
                EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString(),
            });
        }

        /// <summary>
        /// Values 1 and 2 equal the numeric values of StopBits.One and StopBits.Two, with ids
        /// "StopBits_One" and "StopBits_Two". Each call starts from a new list.
        /// </summary>
        public void AssignAvailableSlaveStopBit()
        {
            AvailableSlaveStopBit = new List<EnumValue>();
            AvailableSlaveStopBit.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = StopBitsStr + StopBits.One.ToString(),
            });
            AvailableSlaveStopBit.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = StopBitsStr + StopBits.Two.ToString(),
            });
        }

        /// <summary>
        /// Values 0, 1 and 2 match the numeric values of Parity.None, Odd and Even. The list is
        /// rebuilt from scratch on every call.
        /// </summary>
        public void AssignAvailableSlaveParity()
        {
            AvailableSlaveParity = new List<EnumValue>();
            AvailableSlaveParity.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = ParityStr + Parity.None.ToString(),
            });
            AvailableSlaveParity.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = ParityStr + Parity.Odd.ToString(),
            });
            AvailableSlaveParity.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = ParityStr + Parity.Even.ToString(),
            });
        }
        #endregion

    }
}
