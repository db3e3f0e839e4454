using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;
using Rennetix.Services.Setup;

using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Class used to store all value of Rf scan
    ///</summary>
    [DataContract]
    public class CSectionContentRFG50 : CCfgSectionContentBase, ICfgSectionContentRF
    {
        /// <summary>
        /// The list starts empty rather than null so callers can add scan results straight away;
        /// deserialization may replace it through the setter.
        /// </summary>
        public CSectionContentRFG50()
            : base()
        {
            FreeScanResult = new List<CRFScanFreeResult>();
        }        

        /// <summary>
        /// Get or set the channel selected 
        /// </summary>
        [DataMember]
        public int ChannelSelected { get; set; }

        /// <summary>
        /// Get or set subnetwork selected
        /// </summary>
        [DataMember]
        public int SubNetwork { get; set; }

        /// <summary>
        /// Get or set the modus selected
        /// </summary>
        [DataMember]
        public RFMode Mode { get; set; }

        /// <summary>
        /// Get or set the result of freescan
        /// </summary>
        [DataMember]
        public List<CRFScanFreeResult> FreeScanResult { get; set; }

        /// <summary>
        /// Initialzed all validation
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules are registered first so this section adds to them rather than replacing
            // them.
            base.InitializeValidation();
            // Channel must lie in 1 to 999 inclusive; the two bounds are passed as strings so the
            // error message can show them.
            ValidationManager.SetRuleFor(() => ChannelSelected, new RangeValidator<int>(1, 999), "ChannelSelectedErrorMessage", new List<string>() { 1.ToString(), 999.ToString() });
            // Subnetwork must lie in 0 to 255 inclusive, the range of a single byte; the bounds
            // are again passed for the message text.
            ValidationManager.SetRuleFor(() => SubNetwork, new RangeValidator<int>(0, 255), "SubNetworkErrorMessage", new List<string>() { 0.ToString(), 255.ToString() });
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // This section has no single scalar value, so it always reports an empty string.
            get
            {
                string str = string.Empty;
                return str.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored because the value is always empty.
            return this.Value;
        }
        #endregion
    }
}
