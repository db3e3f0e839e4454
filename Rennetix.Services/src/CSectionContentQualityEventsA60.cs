/*
 * Quality events section type built on the A6080 class, so it carries the sag and swell settings
 * plus the current overload, cut-off and pre-trigger settings; InitializeValidation only defers to
 * the base chain, and value, formatted output and unit stay empty strings.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// CSectionContentQualityEventsA60.
    /// </summary>
    [DataContract]
    public class CSectionContentQualityEventsA60 : CSectionContentQualityEventsA6080
    {
        #region Constructors

        public CSectionContentQualityEventsA60()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // The base call chains through A6080 to its parent, registering the nine range rules
            // shown in those two classes; without it none of them is set.
            base.InitializeValidation();
        }

        #endregion Methods

        #region Properties

        public override string Value
        {
            get
            {
                var id = string.Empty;
                return id.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit { get { return ""; } }

        #endregion Properties
    }
}
