/*
 * Wraps a list of IStateStatus entries for data-contract transfer, created empty so items can be
 * added at once. Value and ToFormattedString return List<T>.ToString, which is the list's type
 * name rather than the statuses, and both throw if StatesStatus was set to null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatesStatus : CValue, IStatesStatus
    {
        public CStatesStatus()
        {
            m_statesStatus = new List<IStateStatus>();
        }

        
       
        List<IStateStatus> m_statesStatus;
        [DataMember]
        public List<IStateStatus> StatesStatus
        {
            get { return m_statesStatus; }
            set { m_statesStatus = value; }
        }

        public override string Value
        {
            get
            {
                return m_statesStatus.ToString();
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
