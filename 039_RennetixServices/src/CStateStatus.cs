/*
 * Pairs an input number with a B30StateStatus for data-contract transfer; the parameterless
 * constructor leaves both at their defaults. Value calls the status's ToString with the invariant
 * culture and leaves out the input number, and ToFormattedString returns that same text.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;


namespace Rennetix.Services
{
    [DataContract]
    public class CStateStatus : CValue, IStateStatus
    {
        public CStateStatus()
        { }

        public CStateStatus(int inputNumber, B30StateStatus stateStatus)
        {
            m_inputNumber = inputNumber;
            m_stateStatus = stateStatus;
        }

        int m_inputNumber;
        [DataMember]
        public int InputNumber
        {
            get { return m_inputNumber; }
            set { m_inputNumber = value; }
        }

        /// <summary>
        /// Only this member drives Value and ToFormattedString, so entries that differ only in
        /// InputNumber print alike.
        /// </summary>
        B30StateStatus m_stateStatus;
        [DataMember]
        public B30StateStatus StateStatus
        {
            get { return m_stateStatus; }
            set { m_stateStatus = value; }
        }

        public override string Value
        {
            get
            {
                return StateStatus.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
