/*
 * Collects several alarm histories into one CValue. The constructor creates the list empty.
 * ListAlarmsHistory has no DataMember attribute, so the data contract serializer does not write
 * it, unlike the lists in the sibling classes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Alarm;

namespace Rennetix.Services {
    [DataContract]
    public class CListBasicAlarmsHistory : CValue, IListBasicAlarmsHistory {
        private List<IBasicAlarmsHistory> m_listalarmsHistory;

        /// <summary>
        /// default ctor
        /// </summary>
        public CListBasicAlarmsHistory() {
            m_listalarmsHistory = new List<IBasicAlarmsHistory>();
        }

        /// <summary>
        /// get the alarm history
        /// </summary>
        /// <returns></returns>
        public List<IBasicAlarmsHistory> ListAlarmsHistory {
            get { return m_listalarmsHistory; }
            set { m_listalarmsHistory = value; }
        }

        public override string Value {
            // List ToString gives the list's type name, not the histories, and it throws if the
            // list was set to null.
            get { return m_listalarmsHistory.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider) {
            return Value;
        }

        public override string DefaultUnit {
            get { return string.Empty; }
        }
    }
}
