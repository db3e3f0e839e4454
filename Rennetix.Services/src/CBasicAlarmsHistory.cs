/*
 * Pairs one alarm identifier with its list of history items as a CValue. The constructor creates
 * the list empty, and both members can be replaced.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Alarm;

namespace Rennetix.Services {
	[DataContract]
	public class CBasicAlarmsHistory : CValue, IBasicAlarmsHistory {
		/// <summary>
		/// Can become null only through the History setter, and Value then throws.
		/// </summary>
		private List<IHistoryItem> m_history;
		private string m_alarmID;

		/// <summary>
		/// default ctor
		/// </summary>
		public CBasicAlarmsHistory() {
			m_history = new List<IHistoryItem>();
		}        

		/// <summary>
		/// get the AlarmID
		/// </summary>
		/// <returns></returns>
		[DataMember]
		public string AlarmID {
			get { return m_alarmID; }
			set { m_alarmID = value; }
		}

		/// <summary>
		/// get the alarm history
		/// </summary>
		/// <returns></returns>
		[DataMember]
		public List<IHistoryItem> History {
			get { return m_history; }
			set { m_history = value; }
		}

		public override string Value {
			// List ToString gives the list's type name, so no history entry appears in Value or
			// ToFormattedString.
			get { return m_history.ToString(); }
		}

		public override string DefaultUnit {
			get { return string.Empty; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider) {
			return Value;
		}
	}
}
