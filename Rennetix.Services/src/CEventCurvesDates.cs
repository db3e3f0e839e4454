/*
 * Works like the curve wrapper but holds a list of DateTime values. The display text is the first
 * date, or empty when the list is null or empty, with no unit and the format arguments ignored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEventCurvesDates : CValue, IEventCurvesDates
    {
        public CEventCurvesDates()
        {
            CurvesDates = new List<DateTime>();
        }

        [DataMember]
        public List<DateTime> CurvesDates { get; set; }

        public override string Value
        {
            get
            {
                String _val = String.Empty;
                if (CurvesDates != null)
                    if (CurvesDates.Count > 0)
                    {
                        // DateTime.ToString() without arguments formats with the current culture,
                        // so this text depends on the machine's settings.
                        _val = CurvesDates[0].ToString();
                    }
                return _val;
            }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }

        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
