using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Class CSectionContentInrushEventsB30.<br />
    /// Implements the <see cref="Rennetix.Services.Setup.ICfgSectionContentInrushEvents" />
    /// </summary>
    /// <seealso cref="Rennetix.Services.Setup.ICfgSectionContentInrushEvents" />
    [DataContract]
    public class CSectionContentInrushEventsB30 : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentInrushEvents    
    { 

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public CSectionContentInrushEventsB30()
        {
            // Starts with an empty list so callers can add events without a null check;
            // deserialization can still replace it with whatever the data holds.
            InrushEvents = new List<CInrushEvent>();           
        }
        #endregion

        #region public properties

        /// <summary>
        /// List of Inrush event lists
        /// </summary>
        /// <value>
        /// The inrush events.
        /// </value>

        [DataMember]
        public IList<CInrushEvent> InrushEvents { get; set; }

        #endregion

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
                // This section has no single text value, so it always reports an empty string
                // whatever the list holds.
                var sb = string.Empty;
                return sb.ToString(CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// To the formatted string.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored; the result always equals Value.
            return Value;
        }


        /// <summary>
        /// Gets the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                // No unit applies to a list of events.
                return "";
            }
        }
    }
}
