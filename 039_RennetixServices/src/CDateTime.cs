namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps an optional date so it can travel as a value. When no date is set, it still
    /// serializes, carrying a null DateTimeValue.
    /// </summary>
    [DataContract]
    public class CDateTime : CValue, IDateTime
    {
        private Nullable<DateTime> m_dt;

        public CDateTime()
        {
        }

        public CDateTime(Nullable<DateTime> dt)
        {
            m_dt = dt;
        }

        #region IValue Members
        /// <summary>
        /// Gets the default unit used by this value, if any.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        
        /// <summary>
        /// Gets an unformatted string representation of the current value.
        /// </summary>
        /// <value>The unformatted value string.</value>
        public override string Value
        {
            get
            {
                // A null date gives an empty string here rather than throwing, because
                // Nullable.ToString returns an empty string when there is no value.
                return DateTimeValue.ToString();
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, so the output always uses the current culture's
            // default date text.
            return Value;
        }
        #endregion

        [DataMember]
        public Nullable<DateTime> DateTimeValue
        {
            get
            {
                return m_dt;
            }

            set
            {
                m_dt = value;
            }
        }

        [DataMember]
        public bool IsSendCurrentDateTime { get; set; }

    }
}
