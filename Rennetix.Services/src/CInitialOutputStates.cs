/*
 * Serializable container of IInitialOutputState entries that takes part in CValue but has no text
 * form of its own.
 */
using System.Collections.Generic;
using Rennetix.Services.States;

using System;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]

    public class CInitialOutputStates : CValue, IInitialOutputStates
    {
        /// <summary>
        /// The constructor starts this as an empty list; the setter can replace it with another
        /// list or with null.
        /// </summary>
        List<IInitialOutputState> m_initialstates;

        public CInitialOutputStates()
        {
            m_initialstates = new List<IInitialOutputState>();
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public List<IInitialOutputState> InitialOutputStates
        {
            get
            {
                return m_initialstates;
            }
            set
            {
                m_initialstates = value;
            }
        }

        public override string Value
        {
            get
            {
                // Always empty, whatever the list holds, so ToFormattedString also returns an
                // empty string.
                return string.Empty;
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
