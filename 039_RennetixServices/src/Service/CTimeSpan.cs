using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services.Service 
{
    [DataContract]
    internal class CTimeSpan  : CValue, ITimeSpan 
    {
        /// <summary>
        /// Null means no span is known; Value then gives an empty string, since Nullable.ToString
        /// returns "" when there is no value.
        /// </summary>
        Nullable<TimeSpan> m_ts;

        public CTimeSpan() { }
        public CTimeSpan(Nullable<TimeSpan> ts) { m_ts = ts; }
        
        [DataMember]
        public Nullable<TimeSpan> TimeSpanValue
        {
            get { return m_ts; }
            set { m_ts = value; }
        }
        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Uses the default TimeSpan form, so 90 seconds gives "00:01:30".
            get { return TimeSpanValue.ToString(); }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format is ignored; the text is always Value.
            return this.Value;
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }
        #endregion
    }
}
