/*
 * Wraps another CValue with an optional timestamp so that it can be stored as a history entry.
 * Value puts the timestamp in brackets in front of the wrapped value's text. ToFormattedString and
 * DefaultUnit pass straight through to the wrapped value. All three read CoreValue without
 * checking it for null.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of HistoValue
    /// </summary>
    [DataContract]
    public class CHistoValue : CValue, IHistoryItem
    {
        #region Constructors

        public CHistoValue()
        {

        }

        /// <summary>
        /// Stores the given value as the wrapped one; HistoryDateTime stays null until it is set.
        /// </summary>
        public CHistoValue(CValue coreValue)
        {
            this.CoreValue = coreValue;
        }
        #endregion

        #region IHistoryItem Members

        private Nullable<DateTime> m_timestamp;

        /// <summary>
        /// HistoryDateTime Accessor.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HistoryDateTime
        {
            get
            {
                return m_timestamp;
            }
            set
            {
                m_timestamp = value;
            }
        }

        #endregion

        #region CoreValue Members

        CValue coreValue;
       /// <summary>
        /// Accesscor to CValue
        /// </summary>
        [DataMember]
        public CValue CoreValue
        {
            get { return coreValue; }
            set { coreValue = value; }
        }


        #endregion


        #region IValue Members

        public override string Value
        {
            // A null timestamp formats as empty, so a core value of "12.5" gives "[] 12.5". A set
            // date is formatted with the current culture.
            get { return String.Format("[{0}] {1}", this.HistoryDateTime, this.CoreValue.Value); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.CoreValue.ToFormattedString(format, provider);
        }

        public override string DefaultUnit
        {
            get { return this.CoreValue.DefaultUnit; }
        }
        #endregion
    }
}
