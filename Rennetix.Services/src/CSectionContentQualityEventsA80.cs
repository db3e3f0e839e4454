/*
 * Quality events section type on top of A6080 with nothing added: validation defers to the base
 * chain, giving the sag, swell, overload, cut-off and pre-trigger rules, and value, formatted
 * output and unit are empty strings.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// CSectionContentQualityEventsA80
    /// </summary>
    [DataContract]
    public class CSectionContentQualityEventsA80 : CSectionContentQualityEventsA6080
    {
        #region Constructors

        public CSectionContentQualityEventsA80()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // Removing this call would leave the nine range rules of the parent classes
            // unregistered for this type.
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
