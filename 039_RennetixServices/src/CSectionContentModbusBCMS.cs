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
    /// Concrete Class, modbus Section Config Content definition for BCMS
    /// </summary>
    [DataContract]
    public class CSectionContentModbusBCMS : CCfgSectionContentBase, ICfgSectionContentModbus
    {
        #region ICfgSectionContentModbus Members

        /// <summary>
        /// Modbus parity uses ModbusParity rather than System.IO.Ports.Parity.
        /// </summary>
        [DataMember]
        public ModbusParity Parity
        {
            get;
            set;
        }

        [DataMember]
        public int PBOneAddress
        {
            get;
            set;
        }

        [DataMember]
        public int PBTwoAddress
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
                // Value is always empty, which makes ToFormattedString return empty as well.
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
            // Both bus addresses share one message key and the range 1 through 255, so 0 fails
            // validation even though the int type permits it.
            ValidationManager.SetRuleFor(() => PBOneAddress, new RangeValidator<int>(1, 255), "BCMSDevicePBAddressValidation", new List<string> { 1.ToString(), 255.ToString() });
            ValidationManager.SetRuleFor(() => PBTwoAddress, new RangeValidator<int>(1, 255), "BCMSDevicePBAddressValidation", new List<string> { 1.ToString(), 255.ToString() });
        }
        #endregion
    }
}
