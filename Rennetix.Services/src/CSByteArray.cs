namespace Rennetix.Services
{
    using System.Linq;
    using Ixvetia.Framework.Extension;
    using System.Runtime.Serialization;

    /// <summary>
    /// Byte Array Metrology Value Object Class
    /// </summary>
    [DataContract]
    public class CSByteArray : CArray<byte>
    {
        /// <summary>
        /// Gets the Value Serialization as string.
        /// </summary>
        public override string Value
        {
            get
            {
                string result = string.Empty;
                (from v in this.TypedValue select v).ToList().ForEach(x => result += string.Format("0x{0} ", x.ToString("X2")));
                return result;
            }
        }

        /// <summary>
        /// Gets the default measuring unit.
        /// </summary>
        public override string DefaultUnit => string.Empty;

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="format">The format of the returned string.</param>
        /// <param name="provider">The culture-dependent settings when converting this instance to a string.</param>
        /// <returns>
        /// A string representation of this byte array.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format argument is ignored. The hex text from Value is returned unchanged.
            return this.Value.ToString(provider);
        }
    }
}
