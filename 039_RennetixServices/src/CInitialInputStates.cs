/*
 * Wraps a list of IInitialInputState items for data-contract transfer, starting with an empty list
 * so items can be added without a null check. Value returns the list's own ToString, which for
 * List<T> is its type name, not its items, and ToFormattedString returns that same text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class CInitialInputStates : CValue, IInitialInputStates
    {
        public CInitialInputStates()
        {
            m_initialInputStates = new List<IInitialInputState>();
        }

      
        List<IInitialInputState> m_initialInputStates;
        [DataMember]
        public List<IInitialInputState> InitialInputStates
        {
            get { return m_initialInputStates; }
            set { m_initialInputStates = value; }
        }

        public override string Value
        {
            get
            {
                return InitialInputStates.ToString();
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
