using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Concrete Class, communication Section Config Content definition for product E04
    /// </summary>
    [DataContract]
    public class CSectionContentModbusConfigE03E04 : CCfgSectionContentBase, ICfgSectionContentModbus
    {
        #region Fields

        /// <summary>
        /// Ids are built as prefix plus enum member name, e.g. "BaudRate_" + Baud9600 gives
        /// "BaudRate_Baud9600".
        /// </summary>
        protected const string ParityStr = "Parity_";
        protected const string BaudRateStr = "BaudRate_";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentModbusConfigE03E04"/> class.
        /// </summary>
        public CSectionContentModbusConfigE03E04()
        {
            // Both option lists are filled on construction so they exist before a selection is
            // made.
            AssignAvailableParity();
            AssignAvailableBaudRate();
        }

        #region ICfgSectionContentModbus Members

        /// <summary>
        /// Gets or sets the device address.
        /// </summary>
        /// <value>The device address.</value>
        [DataMember]
        public byte DeviceAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        /// <value>The baud rate.</value>
        [DataMember]
        public BaudRate BaudRate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>The parity.</value>
        [DataMember]
        public ModbusParity Parity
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
                return value.ToString(CultureInfo.InvariantCulture);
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
            return this.Value;
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();            
            // DeviceAddress is a byte limited to 1 through 247; unlike the other rules, the
            // argument list is empty, so no bounds are passed to the message.
            ValidationManager.SetRuleFor(() => DeviceAddress, new RangeValidator<byte>(1, 247), "DeviceAddressErrorMessage", new List<string> { });
        }

        #endregion

        /// <summary>
        /// Assigns the available parity.
        /// </summary>
        public void AssignAvailableParity()
        {
            AvailableParity = new List<EnumValue>();
            // Parity options here come from ModbusParity, so their integer values follow that
            // enum, not System.IO.Ports.Parity.
            AvailableParity.Add(new EnumValue { Value = (int)ModbusParity.None, EnumStringId = ParityStr + ModbusParity.None.ToString() });
            AvailableParity.Add(new EnumValue { Value = (int)ModbusParity.Odd, EnumStringId = ParityStr + ModbusParity.Odd.ToString() });
            AvailableParity.Add(new EnumValue { Value = (int)ModbusParity.Even, EnumStringId = ParityStr + ModbusParity.Even.ToString() });
        }

        /// <summary>
        /// Assigns the available baud rate.
        /// </summary>
        public void AssignAvailableBaudRate()
        {
            AvailableBaudRate = new List<EnumValue>();
            // The cast is qualified as Services.BaudRate because the BaudRate property on this
            // class shares the enum's name.
            AvailableBaudRate.Add(new EnumValue { Value = (int)Services.BaudRate.Baud1200, EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString() });
            // Only six rates, 1200 through 38400, are offered; 57600 and 115200 are not in this
            // list.
            AvailableBaudRate.Add(new EnumValue { Value = (int)Services.BaudRate.Baud2400, EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)Services.BaudRate.Baud4800, EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)Services.BaudRate.Baud9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)Services.BaudRate.Baud19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
            AvailableBaudRate.Add(new EnumValue { Value = (int)Services.BaudRate.Baud38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
        }
    }
}
