/*
 * Holds a device address, a baud rate and a Modbus parity for one configuration section, plus the
 * lists of choices offered for parity and baud rate. The constructor fills both lists, and each
 * Assign method builds a new list, so calling it again replaces the old list instead of extending
 * it. InitializeValidation adds a range rule for the device address after the base class rules.
 * Value and ToFormattedString both yield an empty string.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Setup;
    using Ixvetia.Validation;

    [DataContract]
    public class CSectionContentModbusConfigE03E04 : CCfgSectionContentBase, ICfgSectionContentModbus
    {
        /// <summary>
        /// Prefix joined with a ModbusParity member name, which gives ids such as Parity_None.
        /// </summary>
        protected const string ParityStr = "Parity_";

        protected const string BaudRateStr = "BaudRate_";

        public CSectionContentModbusConfigE03E04()
        {
            this.AssignAvailableParity();
            this.AssignAvailableBaudRate();
        }

        [DataMember]
        public byte DeviceAddress { get; set; }

        /// <summary>
        /// The property and its type share the name BaudRate, which is why AssignAvailableBaudRate
        /// names the enum as Services.BaudRate.
        /// </summary>
        [DataMember]
        public BaudRate BaudRate { get; set; }

        /// <summary>
        /// Typed as ModbusParity rather than System.IO.Ports.Parity, which is not imported in this
        /// file.
        /// </summary>
        [DataMember]
        public ModbusParity Parity { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableParity { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableBaudRate { get; set; }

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
        /// Ignores format and provider and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // DeviceAddress is a byte limited to 1 to 247, so 0 and 248 to 255 fail. Here the
            // message key is passed with an empty list of strings.
            this.ValidationManager.SetRuleFor(() => this.DeviceAddress, new RangeValidator<byte>(1, 247), "DeviceAddressErrorMessage", new List<string> { });
        }

        /// <summary>
        /// Offers None, Odd and Even in that order, and each entry's Value is the ModbusParity
        /// member cast to int.
        /// </summary>
        public void AssignAvailableParity()
        {
            this.AvailableParity = new List<EnumValue>();
            this.AvailableParity.Add(new EnumValue()
            {
                Value = (int)ModbusParity.None,
                EnumStringId = ParityStr + ModbusParity.None.ToString()
            });

            this.AvailableParity.Add(new EnumValue()
            {
                Value = (int)ModbusParity.Odd,
                EnumStringId = ParityStr + ModbusParity.Odd.ToString()
            });

            this.AvailableParity.Add(new EnumValue()
            {
                Value = (int)ModbusParity.Even,
                EnumStringId = ParityStr + ModbusParity.Even.ToString()
            });
        }

        /// <summary>
        /// Offers six rates in ascending order, from 1200 to 38400. Unlike the Ethernet section's
        /// list, 57600 and 115200 are not included.
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            this.AvailableBaudRate = new List<EnumValue>();

            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)Services.BaudRate.Baud1200,
                EnumStringId = BaudRateStr + Services.BaudRate.Baud1200.ToString()
            });

            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)Services.BaudRate.Baud2400,
                EnumStringId = BaudRateStr + Services.BaudRate.Baud2400.ToString()
            });

            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)Services.BaudRate.Baud4800,
                EnumStringId = BaudRateStr + Services.BaudRate.Baud4800.ToString()
            });

            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)Services.BaudRate.Baud9600,
                EnumStringId = BaudRateStr + Services.BaudRate.Baud9600.ToString()
            });

            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)Services.BaudRate.Baud19200,
                EnumStringId = BaudRateStr + Services.BaudRate.Baud19200.ToString()
            });

            this.AvailableBaudRate.Add(new EnumValue()
            {
                Value = (int)Services.BaudRate.Baud38400,
                EnumStringId = BaudRateStr + Services.BaudRate.Baud38400.ToString()
            });
        }
    }
}
