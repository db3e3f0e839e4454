/*
 * Holds a duration as a TimeSpan for data-contract transfer, exposed through a nullable
 * TimeSpanValue. Text input is in hours, and the double constructor divides its argument by 1000
 * first. Value and ToFormattedString both give the TimeSpan's default text, such as "01:30:00",
 * ignoring format and provider, and DefaultUnit is empty.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Metrology;

namespace Rennetix.Services
{
    [DataContract]
    public class CTimeCounter : CValue, ITimeCounter
    {
        public CTimeCounter()
        { }

        /// <summary>
        /// The text is in hours and parsed with the invariant culture, e.g. "1.5" gives 01:30:00.
        /// </summary>
        public CTimeCounter(string H)
        {
            this.m_ts = TimeSpan.FromHours(Convert.ToDouble(H, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// For example 1500 becomes 1.5 hours, which prints as 01:30:00.
        /// </summary>
        public CTimeCounter(double mH)
        {
            this.m_ts = TimeSpan.FromHours(mH / 1000.0);
        }

        protected TimeSpan m_ts;
        [DataMember]
        public TimeSpan? TimeSpanValue
        {
            get { return m_ts; }
            // Assigning null throws InvalidOperationException, because the setter reads
            // value.Value into the non-nullable field.
            set { m_ts = value.Value; }
        }

        public override string Value
        {
            get
            {
                if (TimeSpanValue.HasValue)
                {
                    return TimeSpanValue.ToString();
                }
                else return "";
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
