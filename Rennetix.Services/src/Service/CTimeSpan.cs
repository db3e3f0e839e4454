using System;
using System.Runtime.Serialization;

namespace Rennetix.Services.Service
{
    /// <summary>
    /// Internal to this assembly, unlike the other value types.
    /// </summary>
    [DataContract]
    class CTimeSpan : CValue, ITimeSpan
    {
        #region ITimeSpan Members

        private TimeSpan? m_ts = null;

        /// <summary>
        /// Give a CTimeSpan instance
        /// </summary>
        public CTimeSpan() { }

        /// <summary>
        /// CTimeSpan initialization with level defined by TimeSpan
        /// 
        /// </summary>
        /// <param name="ts"></param>
        public CTimeSpan(TimeSpan? ts)
        {
            m_ts = ts;
        }

        /// <summary>
        /// Set or get value as TimeSpan
        /// </summary>
        [DataMember]
        public TimeSpan? TimeSpanValue
        {
            get
            {
                return m_ts;
            }
            set
            {
                m_ts = value;
            }
        }


        /// <summary>
        /// Return the value as string
        /// </summary>
        public override string Value
        {
            // A null TimeSpan gives an empty string, so ToString then prints just a space.
            get { return TimeSpanValue.ToString(); }
        }

        /// <summary>
        /// Format and provider are ignored; the output is always the TimeSpan default form, such as
        /// "1.02:03:04".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Return the default unit which is empty since this information is type of value is Dhms
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }
        #endregion

      
    }
}
