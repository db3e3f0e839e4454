/*
 * Wraps a list of ECI events as section content, and only the Events list is serialized. Value is
 * always an empty string, and ToFormattedString ignores its format and provider and returns that
 * same empty Value. DefaultUnit is empty as well.
 */
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentEventsECI : CCfgSectionContentBase, ICfgSectionContentEvents
    {
        public CSectionContentEventsECI()
        {
            // Starts empty rather than null, so callers can add events right away.
            Events = new List<CSectionContentEventECI>();
        }
        [DataMember]
        public List<CSectionContentEventECI> Events
        {
            get;
            set;
        }

        public override string Value
        {
            get
            {
                string valueStr = string.Empty;
                return valueStr.ToString(CultureInfo.InvariantCulture);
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
