/*
 * A serializable value holding one output's initial on/off state together with a reset flag; its
 * CValue text is the state alone, and it has no unit.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CInitialOutputState : CValue,IInitialOutputState
    {
        public CInitialOutputState()
        {
        }
        /// <summary>
        /// Sets both flags at once; the parameterless constructor leaves both false.
        /// </summary>
        public CInitialOutputState(Boolean state, Boolean Reset) 
        {
            InitialOutputState = state;
            this.Reset = Reset;
        }

        [DataMember]
        public Boolean InitialOutputState { get; set; }

        [DataMember]
        public Boolean Reset { get; set; }

        public override String Value
        {
            get
            {
                // Boolean.ToString yields "True" or "False"; Reset plays no part in the text.
                return  InitialOutputState.ToString();
            }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }
}
