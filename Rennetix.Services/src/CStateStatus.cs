/*
 * Pairs an input number with its B30StateStatus value as a serializable CValue. Value is the
 * status's ToString text under the invariant culture, and ToFormattedString returns that same
 * text, ignoring its own format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStateStatus : CValue, IStateStatus
    {
        #region Variables
        private Int32 m_inputNumber;
        private B30StateStatus m_stateStatus;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves input number 0 and the status at its type's default value.
        /// </summary>
        public CStateStatus()
        {
        }
        public CStateStatus(Int32 inputNumber, B30StateStatus stateStatus)
        {
            m_inputNumber = inputNumber;
            m_stateStatus = stateStatus;
        }
        #endregion

        #region Properties
        [DataMember]
        public int InputNumber
        {
            get { return m_inputNumber; }
            set { m_inputNumber = value; }
        }
        [DataMember]
        public B30StateStatus StateStatus
        {
            get { return m_stateStatus; }
            set { m_stateStatus = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // Reads through the property, which returns the same field the second constructor
            // sets.
            get { return StateStatus.ToString( CultureInfo.InvariantCulture); }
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

    }
}
