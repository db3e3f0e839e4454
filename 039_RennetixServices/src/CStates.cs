/*
 * Wraps a list of IState items for data-contract transfer, starting empty. Value and
 * ToFormattedString return List<T>.ToString, which is the list's type name rather than the states
 * themselves, and a null list assigned through States makes both throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStates : CValue, IStates
    {
        public CStates()
        {
            m_inputStates = new List<IState>();
        }

        List<IState> m_inputStates;
        [DataMember]
        public List<IState> States
        {
            get { return m_inputStates; }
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
