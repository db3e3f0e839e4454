using System;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;

namespace Rennetix.Services
{
    /// <summary>
    /// The class is the representation RF deep scan result
    /// </summary>
    [DataContract]
    public class CRFDeepScanResult : CValue
    {
        #region public properties

        #region data member
        /// <summary>
        /// Gets or sets the channel to start deep scanning on
        /// </summary>
        [DataMember]
        public int ChannelToDeepScan { get; set; }

        /// <summary>
        /// Gets or sets the duration to deep scan for
        /// </summary>
        [DataMember]
        public int DurationToDeepScan { get; set; }
        ///<summary>
        /// Gets or sets Minimum RSSI 
        /// </summary>
        [DataMember]
        public int MinimumRSSI { set; get; }

        /// <summary>
        /// Gets or sets Average RSSI 
        /// </summary>
        [DataMember]
        public int AverageRSSI { set; get; }

        /// <summary>
        /// Gets or sets Maximum RSSI
        /// </summary>
        [DataMember]
        public int MaximumRSSI { set; get; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to initialize 
        /// </summary>
        public CRFDeepScanResult() { }
        #endregion

        #endregion

        #region public properties
        #region Value
        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        public override string Value
        {
            // A scan result has no single display text, so this is always empty.
            get
            {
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
                // No unit is given even though the RSSI fields hold signal levels.
                return string.Empty;
            }
        }
        #endregion
        #endregion

        #region public method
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
        #endregion
    }
}
