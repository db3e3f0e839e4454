/*
 * Wraps a list of IStateAvailable entries for data-contract transfer, created empty by the
 * constructor. Value and ToFormattedString give List<T>.ToString, the type name, so they do not
 * show which items are available.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatesAvailable : CValue, IStatesAvailable
    {
        public CStatesAvailable()
        {
            m_statesAvailable = new List<IStateAvailable>();
        }

        
        List<IStateAvailable> m_statesAvailable;
        [DataMember]
        public List<IStateAvailable> StatesAvailable
        {
            get { return m_statesAvailable; }
            // Replaces the whole list with the given reference; the old list is not merged into
            // it.
            set { m_statesAvailable = value; }
        }

        public override string Value
        {
            get
            {
                return m_statesAvailable.ToString();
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
