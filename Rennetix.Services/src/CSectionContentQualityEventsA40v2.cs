/*
 * Quality events section type that keeps the inherited voltage sag and swell rules unchanged: its
 * InitializeValidation only calls the base and adds no rules, and its value, formatted output and
 * unit give the same empty strings as the base.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// CSectionContentQualityEventsA40 v2
    /// </summary>
    [DataContract]
    public class CSectionContentQualityEventsA40v2 : CSectionContentQualityEvents
    {
        #region Constructors

        public CSectionContentQualityEventsA40v2()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // Keeping this base call is what registers the four sag and swell range rules for this
            // type.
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
