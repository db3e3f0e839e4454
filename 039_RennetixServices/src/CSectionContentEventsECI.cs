/*
 * Groups the event configurations into one serializable section whose list of events carries all
 * of its data. Value, ToFormattedString and DefaultUnit all return empty text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentEventsECI : CCfgSectionContentBase, ICfgSectionContentEvents
    {
        #region Constructors

        /// <summary>
        /// Events starts as an empty list rather than null, so items can be added straight after
        /// construction.
        /// </summary>
        public CSectionContentEventsECI()
        {
            Events = new List<CSectionContentEventECI>();
        }


        #endregion

        #region DATA_CONTRACT

        [DataMember]
        public  List<CSectionContentEventECI> Events { get; set; }

        #endregion //DATA_CONTRACT
        #region ICfgSectionContent and ICfgSection member
        public  override  string Value
        {
            get
            {
                string s=string.Empty;
                // Calling ToString with a culture on a string returns the same string, so Value is
                // always empty.
                return s.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The format and provider arguments are ignored; the result is Value, which is empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }


        #endregion
    }
}
