/*
 * Describes the initial state of one numbered input as a serializable CValue. Value is the state's
 * text in the invariant culture, and ToFormattedString returns that same text whatever format or
 * provider it is given.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;


namespace Rennetix.Services
{
    [DataContract]
    public class CInitialInputState : CValue, IInitialInputState
    {
        #region Variables
        /// <summary>
        /// The defaults of input 0 and InputType.NO apply only when a constructor runs.
        /// DataContractSerializer creates instances without running constructors or field
        /// initializers, so during deserialization any absent member keeps its type default
        /// instead.
        /// </summary>
        private Int32 m_inputNumber = 0;
        private InputType m_inputState = InputType.NO;

        #endregion

        #region Constructors
        public CInitialInputState(Int32 inputNumber, InputType inputState)
        {
            m_inputNumber = inputNumber;
            m_inputState = inputState;
        }
        public CInitialInputState()
        {
        }
        #endregion

        #region Properties

        [DataMember]
        public int InputNumber
        {
            get{return m_inputNumber;}
            set{m_inputNumber = value;}
        }
        [DataMember]
        public InputType InputState
        {
            get { return m_inputState; }
            set { m_inputState = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            get { return m_inputState.ToString(CultureInfo.InvariantCulture); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty ; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
