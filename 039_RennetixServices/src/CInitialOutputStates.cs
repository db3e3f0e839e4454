/*
 * A serializable CValue wrapping a list of initial output states; it adds no text or unit of its
 * own, so the list is its only data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class CInitialOutputStates : CValue,IInitialOutputStates
    {
        public CInitialOutputStates()
        {
            // Starts with an empty list, so a new instance has no entries rather than no list.
            m_initialstates = new List<IInitialOutputState>();
        }
        [DataMember]
        public List<IInitialOutputState> InitialOutputStates
        {
            set { m_initialstates = value;}
            get { return m_initialstates; }
        }
        private List<IInitialOutputState> m_initialstates;
        #region CValue

        public override string Value
        {
            get
            {
                // Value is always empty, so ToFormattedString also returns empty whatever format
                // or provider is passed.
                return String.Empty;
            }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion
    }
}
