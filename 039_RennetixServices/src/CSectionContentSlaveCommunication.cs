/*
 * Holds the serial settings for the slave link: the selected baud rate, stop bits and parity, plus
 * a list of allowed choices for each. The constructor fills the three choice lists. Each entry
 * pairs an enum's integer value with a string id made from a prefix and the enum member name. For
 * example, StopBits.One gives Value 1 and the id "StopBits_One". The selected values are not
 * checked against these lists in this class, and no validation rules are added here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Concrete Class, slave communication Section Config Content definition
    /// </summary>
    [DataContract]
    public class CSectionContentSlaveCommunication : CCfgSectionContentBase, ICfgSectionContentCommunication
    {
        #region Fields

        /// <summary>
        /// The prefixes are joined to enum member names to build the EnumStringId of each choice,
        /// for example "BaudRate_" + "Baud9600" gives "BaudRate_Baud9600".
        /// </summary>
        protected const string StopBitsStr = "StopBits_";
        protected const string BaudRateStr = "BaudRate_";
        protected const string ParityStr = "Parity_";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentSlaveCommunication"/> class.
        /// </summary>
        public CSectionContentSlaveCommunication()
        {
            // The call order does not matter, because each method replaces only its own list.
            AssignAvailableBaudRate();
            AssignAvailableSlaveParity();
            AssignAvailableSlaveStopBit();
        }

        #region ICfgSectionContentCommunication Members

        /// <summary>
        /// The selected rate is stored as given, and nothing here checks that it appears in
        /// AvailableSlaveBaudRate.
        /// </summary>
        [DataMember]
        public BaudRate SlaveBaudRate
        {
            get;
            set;
        }

        /// <summary>
        /// This list is filled by AssignAvailableBaudRate. It is a data member, so it is carried
        /// with the section alongside the selection.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSlaveBaudRate
        {
            get;
            set;
        }

        [DataMember]
        public StopBits SlaveStopBit
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSlaveStopBit
        {
            get;
            set;
        }

        [DataMember]
        public Parity SlaveParity
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSlaveParity
        {
            get;
            set;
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
                string value = string.Empty;
                // The value is always an empty string, so the slave settings are not summarized as
                // a value.
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// To the formatted string.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, and the result is always the empty Value.
            return this.Value;
        }

        #endregion

        /// <summary>
        /// Assigns the available baud rate.
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            // A new list replaces the old one on each call, so calling again resets the choices
            // rather than adding duplicates. Only five rates are offered, in ascending order from
            // 9600 to 115200.
            AvailableSlaveBaudRate = new List<EnumValue>();
            AvailableSlaveBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableSlaveBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableSlaveBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
            AvailableSlaveBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud57600, EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString() });
            AvailableSlaveBaudRate.Add(new EnumValue { Value = (int)BaudRate.Baud115200, EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString() });
        }

        /// <summary>
        /// Assigns the available slave stop bit.
        /// </summary>
        public void AssignAvailableSlaveStopBit()
        {
            // Only One (value 1) and Two (value 2) are offered. StopBits.None and OnePointFive are
            // left out.
            AvailableSlaveStopBit = new List<EnumValue>();
            AvailableSlaveStopBit.Add(new EnumValue { Value = (int)StopBits.One, EnumStringId = StopBitsStr + StopBits.One.ToString() });
            AvailableSlaveStopBit.Add(new EnumValue { Value = (int)StopBits.Two, EnumStringId = StopBitsStr + StopBits.Two.ToString() });
        }

        /// <summary>
        /// Assigns the available slave parity.
        /// </summary>
        public void AssignAvailableSlaveParity()
        {
            // None, Odd and Even map to 0, 1 and 2. Parity.Mark and Parity.Space are not offered.
            AvailableSlaveParity = new List<EnumValue>();
            AvailableSlaveParity.Add(new EnumValue { Value = (int)Parity.None, EnumStringId = ParityStr + Parity.None.ToString() });
            AvailableSlaveParity.Add(new EnumValue { Value = (int)Parity.Odd, EnumStringId = ParityStr + Parity.Odd.ToString() });
            AvailableSlaveParity.Add(new EnumValue { Value = (int)Parity.Even, EnumStringId = ParityStr + Parity.Even.ToString() });
        }
    }
}
