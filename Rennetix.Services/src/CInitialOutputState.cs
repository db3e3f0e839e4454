/*
 * Data-contract value that pairs an output's initial state with a Reset flag. Both can be set
 * through the two-argument constructor or through the properties.
 */
using Rennetix.Services.States;
using System;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CInitialOutputState : CValue, IInitialOutputState
    {
        public CInitialOutputState() { }

        public CInitialOutputState(bool state,bool Reset)
        {
            this.InitialOutputState = state;
            this.Reset = Reset;
           
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool InitialOutputState { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool Reset { get; set; }



        public override string Value
        {
            // Only InitialOutputState is shown, as Boolean's "True" or "False". Reset never
            // appears in Value or in ToFormattedString, which ignores its format and provider.
            get { return InitialOutputState.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
    }
}
