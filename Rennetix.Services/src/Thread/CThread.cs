/*
 * Wraps lists of billing counters and of impulse counters as CValue values for data-contract
 * serialization. Each manager holds its list by reference, exposes it through a [DataMember]
 * property, reports a single-space unit, and returns Value from ToFormattedString, ignoring format
 * and provider.
 */
namespace Rennetix.Services.Thread
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    [DataContract]
    public class CBillingCountersMgr : CValue, IBillingCounters
    {
        /// <summary>
        /// Leaves the list null, unlike CImpulseCountersMgr; Value then throws
        /// NullReferenceException until BillingCounters is set.
        /// </summary>
        public CBillingCountersMgr()
        {
        }

        public CBillingCountersMgr(List<CBillingCounter> billingCountersList)
        {
            m_BillingCountersList = billingCountersList;
        }

        private List<CBillingCounter> m_BillingCountersList;
        [DataMember]
        public List<CBillingCounter> BillingCounters
        {
            get
            {
                return m_BillingCountersList;
            }
            set
            {
                m_BillingCountersList = value;
            }
        }

        public override string DefaultUnit
        {
            // A single space, not an empty string, is reported as the unit.
            get { return " "; }
        }

        public override string Value
        {
            get
            {
                // List<T> does not override ToString, so this yields the list's type name, not its
                // contents or count.
                return m_BillingCountersList.ToString();
            }
        }


        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }


    [DataContract]
    public class CImpulseCountersMgr : CValue, IImpulseCounters
    {
        public CImpulseCountersMgr()
        {
            m_ImpulseCounters = new List<CImpulseCounter>();
        }

        public CImpulseCountersMgr(List<CImpulseCounter> impulseCounters)
        {
            // Keeps the caller's list instance; later changes to that list show through
            // ImpulseCounters.
            m_ImpulseCounters = impulseCounters;
        }

        private List<CImpulseCounter> m_ImpulseCounters;
        [DataMember]
        public List<CImpulseCounter> ImpulseCounters
        {
            get
            {
                return m_ImpulseCounters;
            }
            set
            {
                m_ImpulseCounters = value;
            }
        }



        public override string DefaultUnit
        {
            get { return " "; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string Value
        {
            get
            {
                return m_ImpulseCounters.ToString();
            }
        }
    }
}
