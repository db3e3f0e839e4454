/*
 * Makes the Countis E53 measurement section report nothing as text. Value is always the empty
 * string and DefaultUnit is empty as well. ToFormattedString disregards both arguments and hands
 * back Value unchanged.
 */
using Ixvetia.Validation;
using System.Globalization;
using System;


namespace Rennetix.Services
{
    public partial class CSectionContentMeasurementCountisE53 : CCfgSectionContentBase, Setup.ICfgSectionContentMeasurement
    {
        #region Properties

        public override string Value
        {
            get
            {
                String str = String.Empty;
                return str.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        #endregion Properties

        #region Methods

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion Methods
    }
}
