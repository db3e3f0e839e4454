/*
 * Stores a duration as a TimeSpan, built from hours given as text or from thousandths of an hour,
 * and returns it as TimeSpan text in constant format.
 */
namespace Rennetix.Services.Metrology
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CTimeCounter : CValue, ITimeCounter
    {
        public CTimeCounter()
        {
        }

        public CTimeCounter(string H)
        {
            // Text is hours parsed with the invariant culture: "1.5" gives 01:30:00.
            m_ts = TimeSpan.FromHours(Convert.ToDouble(H, System.Globalization.CultureInfo.InvariantCulture));
        }

        public CTimeCounter(double mH)
        {
            // Input is in thousandths of an hour: 1500 / 1000 = 1.5 hours, shown as 01:30:00.
            m_ts = TimeSpan.FromHours(mH / 1000);
        }

        protected TimeSpan m_ts;
        public override string Value
        {
            get
            {
                if (TimeSpanValue.HasValue)
                {
                    // Gives the TimeSpan constant format, e.g. 26 hours reads "1.02:00:00".
                    return TimeSpanValue.ToString();
                }
                return "";
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        [DataMember]
        public TimeSpan? TimeSpanValue
        {
            get
            {
                return new TimeSpan?(m_ts);
            }

            set
            {
                // Assigning null throws InvalidOperationException from .Value.
                this.m_ts = value.Value;
            }
        }
    }
}
