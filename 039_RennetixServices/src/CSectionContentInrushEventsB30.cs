/*
 * Serializes a list of inrush events as one configuration section. The section's display value and
 * default unit are both empty strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentInrushEventsB30 : CCfgSectionContentBase, ICfgSectionContentInrushEvents
    {
        public CSectionContentInrushEventsB30()
        {
            // The list starts empty. This class never calls InitializeValidation on the events it
            // holds, so their range rules exist only if a caller sets them up.
            InrushEvents = new List<CInrushEvent>();
        }

        #region Serialization
        [DataMember]
        public IList<CInrushEvent> InrushEvents { get; set; }

        #endregion Serialization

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
