/*
 * Configuration object for ISendTestMail with no data of its own. Value and DefaultUnit are always
 * empty, and ToFormattedString ignores its arguments and returns that empty Value.
 */
namespace Rennetix.Services
{

    /// <summary>
    /// Mail config.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CTestMail : CValue, Rennetix.Services.Setup.ISendTestMail, Rennetix.Services.ICfgSection, Rennetix.Services.IValue
    {


        /// <summary>
        /// Constructor.
        /// </summary>
        public CTestMail()
        {
        }

        /// <summary>
        /// Value
        /// </summary>
        public override string Value
        {
            get
            {
                System.String buffer =  System.String.Empty;

                // InvariantCulture has no effect on an empty string, so the result is always
                // empty.
                return buffer.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Default Unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
