using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Services
{   
    /// <summary>
    /// A DataContract Implementation of History
    /// </summary>
    [DataContract]
    public class CHistory : CValue, IHistory
    {       
        /// <summary>
        /// Never null after construction, but the History setter can replace it with null.
        /// </summary>
        List<IHistoryItem> m_History;

        /// <summary>
        /// Default constructor
        /// </summary>

        public CHistory()
        {
            m_History = new List<IHistoryItem>();
        }

        /// <summary>
        /// Value accessor from IValue implementation.
        /// </summary>
        public override string Value
        {
            get
            {
                // The text form is the item count, so three entries give "3". This throws if
                // History was set to null.
                return m_History.Count().ToString();
            }
        }
        /// <summary>
        /// Get formatted string of object.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        /// <summary>
        /// DefaultUnit accessor of count is not any unit.
        /// </summary>
        public override string DefaultUnit
        {
            // A count has no unit.
            get { return ""; }
        }

        /// <summary>
        /// Returns list of HistoryItems from IHistory implementation.
        /// </summary>
        [DataMember]
        public List<IHistoryItem> History
        {
            get
            {
                return m_History;
            }
            set
            {
                m_History = value;
            }
        }
    }
}
