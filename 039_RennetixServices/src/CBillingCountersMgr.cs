using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Class used to represent billings counters as managed by den2500c8 module
    /// </summary>
    [DataContract]
    public class CBillingCountersMgr : CValue, IBillingCounters
    {
        /// <summary>
        /// The default constructor leaves this null until deserialization or the setter assigns it.
        /// </summary>
        private List<CBillingCounter> m_BillingCountersList;

        public CBillingCountersMgr() { }

        public CBillingCountersMgr(List<CBillingCounter> billingCountersList)
        {
            m_BillingCountersList = billingCountersList;
        }

        [DataMember]
        public List<CBillingCounter> BillingCounters
        {
            get { return m_BillingCountersList; }
            set { m_BillingCountersList = value; }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            // A single space rather than an empty string is returned as the unit.
            get { return " "; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Gives the list's type name, not the counters; this throws if the list was never set.
            get { return m_BillingCountersList.ToString(); }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format is ignored; the text is always Value.
            return Value;
        }
        #endregion
    }
}
