using System;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;

namespace Rennetix.Services
{
    /// <summary>
    /// The class is the representation of  Rf free channel scan
    /// </summary>
    [DataContract]
    public class CRFScanFreeResult : CValue
    {
        #region public property

        #region data member
        /// <summary>
        /// channel number
        /// </summary>
        [DataMember]
        public int ChannelNumber { get; set; }

        /// <summary>
        /// signal level
        /// </summary>
        [DataMember]
        public int ChannelLevel { get; set; }

        /// <summary>
        /// Product capacity
        /// </summary>
        [DataMember]
        public int ProductCapacity { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public CRFScanFreeResult() { }
        #endregion

        #endregion

        #region public property

        #region Value
        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        public override string Value
        {
            get
            {
                // A free-channel scan result has no single display text, so this is always empty.
                var sb = string.Empty;
                return sb.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        /// <value>
        /// The default unit.
        /// </value>
        public override string DefaultUnit
        {
            get
            {
                // No unit is given for the channel level.
                return string.Empty;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// To the formatted string.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">Format provider.</param>
        /// <returns>Formatted string.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored; the result always equals Value.
            return Value;
        }

    }
}
