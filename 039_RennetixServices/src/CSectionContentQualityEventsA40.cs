/*
 * Declares two versions of the quality-event section that add no properties and no rules. They
 * serialize and validate exactly as their base does, with the four voltage sag and swell rules.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentQualityEventsA40v2 : CSectionContentQualityEvents
    {
        public CSectionContentQualityEventsA40v2() { }

        /// <summary>
        /// This calls only the base, so the v2 rules match those of CSectionContentQualityEvents. A
        /// rule specific to this version would go after this call.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, which is empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
    }

    [DataContract]
    public class CSectionContentQualityEventsA40v3 : CSectionContentQualityEvents
    {
        public CSectionContentQualityEventsA40v3() { }

        /// <summary>
        /// As in v2, only the inherited sag and swell rules get registered.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
    }
}
