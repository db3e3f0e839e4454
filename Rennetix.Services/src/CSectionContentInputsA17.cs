namespace Rennetix.Services
{
    using Rennetix.Services.Setup;
    using Ixvetia.Validation;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Content section of inputs
    /// </summary>
    [DataContract]
    public class CSectionContentInputsA17 : CCfgSectionContentBase, ICfgSectionContentInputs
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentInputsA17"/> class.
        /// </summary>
        /// <exception cref="ValidatorException">Generic validator exception</exception>
        public CSectionContentInputsA17() : base()
        {
            // Starts as an empty list so that code reading a new instance does not meet null;
            // deserialization may still set it.
            Inputs = new List<CfgInputA17IN>();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets connected inputs
        /// </summary>
        [DataMember]
        public List<CfgInputA17IN> Inputs { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Gets the value.
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // The value is always empty; this section is shown through its list of inputs.
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns the formatted string.
        /// </summary>
        /// <param name="format">The format of the output.</param>
        /// <param name="provider">An object that controls formatting.</param>
        /// <returns>The formatted item.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, and the empty Value is returned.
            return Value;
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            // An empty unit, like the other sections in this group.
            get { return ""; }
        }
        #endregion

    }
}
