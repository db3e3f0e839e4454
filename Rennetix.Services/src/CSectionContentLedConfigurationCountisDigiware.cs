namespace Rennetix.Services
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using System.Linq.Expressions;
    using Ixvetia.Validation;
    using System.Globalization;
    using Setup;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the LED configuration class for countis_alone, countis_add_on and digiware
    /// </summary>
    [DataContract]
    public class CSectionContentLedConfigurationCountisDigiware : CCfgSectionContentBase, ICfgSectionLedConfiguration, ICfgSectionContentProductIdent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentLedConfigurationCountisDigiware" /> class.
        /// </summary>
        public CSectionContentLedConfigurationCountisDigiware()
        {
        }

        #region methods

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // No rules are added beyond the base rules; the configuration and its list are not
            // checked here.
            base.InitializeValidation();
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the LED configuration.
        /// </summary>
        /// <value>
        /// The LED configuration.
        /// </value>
        [DataMember]
        public LedConfiguration ledConfiguration { get; set; }

        /// <summary>
        /// Gets or sets available Led configuration.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLedConfigurationValues { get; set; }

        #endregion properties

        #region ICFGSectionContent implementations

        /// <summary>
        /// Gets value in displayable format.
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // The value is always empty, since this section has no single value to show.
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets default unit where the value is stored.
        /// </summary>
        public override string DefaultUnit
        {
            // No unit applies to this section.
            get { return string.Empty; }
        }

        /// <summary>
        /// Return the formatted string.
        /// </summary>
        /// <param name="format">The format of the output.</param>
        /// <param name="provider">An object that controls formatting.</param>
        /// <returns>The formatted item.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, and the empty Value is returned.
            return Value;
        }

        #endregion
    }
}
