/*
 * Wraps an optional date and time as a serializable CValue, with a flag telling whether the
 * current date and time should be sent. Value and ToFormattedString both give the date's default
 * ToString text, so any format or provider passed in is ignored. There is no unit.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CDateTime : CValue, IDateTime
    {
        #region Variable
        private DateTime? m_dt;
        #endregion
        #region Constructor
        public CDateTime()
        {
        }
        public CDateTime(DateTime? dt)
        {
            m_dt = dt;
        }
        #endregion
        #region Implementation of ICoreValue
	    public  override string DefaultUnit
        {
            get { return ""; }
        }
        public override string Value
        {
            // Nullable<DateTime>.ToString uses the current culture. It gives no text rather than
            // throwing when no date is set, so Value is safe to read on an empty instance.
            get { return DateTimeValue.ToString(); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

        #region Data Member
        [DataMember]
        public DateTime? DateTimeValue
        {
            get { return m_dt; }
            set { m_dt = value; }
        }
        [DataMember]
        public Boolean IsSendCurrentDateTime
        {
            get;
            set;
        }
        #endregion 
    }
}
