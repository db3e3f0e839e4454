/*
 * Pairs any CValue with an optional timestamp so it can be kept as a history entry. The timestamp
 * shows only in Value, while ToFormattedString and DefaultUnit pass straight through to the
 * wrapped value.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoValue : CValue, IHistoryItem
    {
        #region Variables
        private DateTime? m_timestamp = null;
        #endregion

        #region Constructors

        public CHistoValue()
        {

        }
        public CHistoValue(CValue coreValue)
        {
            CoreValue = coreValue;
        }
        #endregion

        #region Properties
        [DataMember]
        public DateTime? HistoryDateTime
        {
            get { return m_timestamp; }
            set { m_timestamp = value; }
        }
        [DataMember]
        public CValue CoreValue
        {
            get;
            set;
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // Example: an entry with no timestamp wrapping a value "230" gives "[] 230", because
            // string.Format writes a null argument as nothing. CoreValue must be non-null here and
            // in the two members below.
            get { return string.Format("[{0}] {1}", HistoryDateTime, CoreValue.Value); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return CoreValue.ToFormattedString( format, provider );
        } 
        public override string DefaultUnit
        {
            get { return CoreValue.DefaultUnit; }
        }
        #endregion
    }
    
}
