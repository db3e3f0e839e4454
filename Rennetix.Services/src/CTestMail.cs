/*
 * Implements ISendTestMail as a value with no data: Value and DefaultUnit are empty, and
 * ToFormattedString returns Value, ignoring its format and provider.
 */
using System;
using System.Globalization;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestMail : CValue, ISendTestMail
    {
        #region Construction
        public CTestMail()
        {
        }

        #endregion

        #region IValue
        /// <summary>
        /// Formatting an empty string with the invariant culture still yields an empty string.
        /// </summary>
        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }



        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

    }
}
