/*
 * Wraps a list of curve dates as a value object. The list starts empty, the first date as text is
 * the displayed value, and there is no unit.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Rennetix.Services.Quality;

    [DataContractAttribute()]
    public class CEN50160EventCurvesDates : CValue, IEN50160EventCurvesDates
    {
        private List<DateTime> m_curvesDates;

        [DataMemberAttribute()]
        public List<DateTime> CurvesDates
        {
            get { return m_curvesDates; }
            set { m_curvesDates = value; }
        }

        public CEN50160EventCurvesDates()
        {
            this.CurvesDates = new List<DateTime>();
        }

        public override string Value
        {
            get
            {
                string val = String.Empty;
                // A null or empty list gives an empty string rather than an index error. A null
                // list can come from the setter or from deserialization.
                if (this.CurvesDates != null && this.CurvesDates.Count > 0)
                {
                    val = this.CurvesDates[0].ToString();    
                }

                return val;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored, so the date text always uses the current culture's
            // default DateTime format.
            return this.Value;
        }
        
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }
}
