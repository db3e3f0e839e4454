/*
 * Holds a count of states as a serializable CValue with no unit. Value and ToFormattedString both
 * give the number in the invariant culture.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatesNumber : CValue, IStatesNumber
    {
        #region Variables
        private Int32 m_StatesNumber;
        #endregion

        #region Constructors
        /// <summary>
        /// The count stays 0 until set.
        /// </summary>
        public CStatesNumber()
        {
        }
        public CStatesNumber(Int32 inputStatesNumber)
        {
            m_StatesNumber= inputStatesNumber;
        }
        #endregion
        #region Implementation of ICoreValue
        public override string Value
        {
            // Example: 12 gives "12" and -3 gives "-3". The invariant culture keeps the minus sign
            // and digits the same on every machine.
            get { return m_StatesNumber.ToString(CultureInfo.InvariantCulture); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

        #region Data Memeber
        [DataMember]
        public int StatesNumber
        {
            get { return m_StatesNumber; }
            set { m_StatesNumber = value; }
        }
        #endregion
    }
}
