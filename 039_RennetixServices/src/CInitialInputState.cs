/*
 * Pairs an input number with an InputType for data-contract transfer; the parameterless
 * constructor leaves number 0 and state InputType.NO from the field initialisers. Value and
 * ToFormattedString report only the state, never the number, and the format arguments are ignored.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CInitialInputState : CValue, IInitialInputState
    {
        public CInitialInputState(int inputNumber, InputType inputState)
        {
            m_inputNumber = inputNumber;
            m_inputState = inputState;
        }

        public CInitialInputState()
        { }

        int m_inputNumber = 0;
        [DataMember]
        public int InputNumber
        {
            get { return m_inputNumber; }
            set { m_inputNumber = value; }
        }
        
        /// <summary>
        /// Only the state reaches Value, so two objects with different input numbers but the same
        /// state give the same text.
        /// </summary>
        InputType m_inputState = InputType.NO;
        [DataMember]
        public InputType InputState
        {
            get { return m_inputState; }
            set { m_inputState = value; }
        }

        public override string Value
        {
            get
            {
                return m_inputState.ToString(CultureInfo.InvariantCulture);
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
