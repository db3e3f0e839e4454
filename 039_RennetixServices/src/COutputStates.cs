/*
 * Wraps a list of IOutputState items for data-contract transfer under the member name States,
 * starting empty. Value and ToFormattedString give List<T>.ToString, the list's type name rather
 * than its items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.States;


namespace Rennetix.Services
{
    [DataContract]
    public class COutputStates : CValue, IOutputStates
    {
        public COutputStates()
        {
            m_inputStates = new List<IOutputState>();
        }

        List<IOutputState> m_inputStates;
         [DataMember]
        public List<IOutputState> States
        {
            get { return m_inputStates; }
            // The setter stores whatever list is given; after a null assignment Value throws
            // NullReferenceException when it calls ToString.
            set { m_inputStates = value; }
        }
        public override string Value
        {
            get
            {
                return m_inputStates.ToString();
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider) 
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }
    }
}
