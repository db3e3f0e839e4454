/*
 * Holds a switch's fault summary, which is one of None, Alarm or Fault, alongside the list of
 * those three choices, shaped for DataContract serialization. The constructor starts the summary
 * at None and then builds the choice list. Both the current value and the list are data members.
 * The scalar Value, the formatted string and the unit are always empty, so readers use
 * FaultSummary instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchFaultSummary : CCfgSectionContentBase, ISwitchFaultSummary
    {
        private SwitchFaultSummary m_FaultSummary;
        /// <summary>
        /// Joined with the enum name to form each string id. For example, Alarm gives
        /// "SwitchFaultSummary_Alarm".
        /// </summary>
        protected const string SwitchFaultSummaryStr = "SwitchFaultSummary_";

        public CSwitchFaultSummary()
        {
            // None is the first entry in the choice list, so a new instance's current value
            // matches the first option shown.
            m_FaultSummary = SwitchFaultSummary.None;
            AssignAvailableSwitchFaultSummary();
        }

        #region ISwitchFaultSummary Members

        [DataMember]
        public SwitchFaultSummary FaultSummary
        {
            get { return m_FaultSummary; }
            set { m_FaultSummary = value; }
        }

        /// <summary>
        /// List available internal fault
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSwitchFaultSummary { get; set; }

        /// <summary>
        /// Assign list available internal fault
        /// </summary>
        public void AssignAvailableSwitchFaultSummary()
        {
            // Replaces any existing list. The order None, Alarm, Fault is the order offered to
            // consumers, and each entry's Value holds the member's integer, so a choice maps back
            // to the enum by a cast.
            AvailableSwitchFaultSummary = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchFaultSummary.None,
                    EnumStringId = SwitchFaultSummaryStr + SwitchFaultSummary.None.ToString() },
                new EnumValue {
                    Value = (int)SwitchFaultSummary.Alarm,
                    EnumStringId = SwitchFaultSummaryStr + SwitchFaultSummary.Alarm.ToString() },
                new EnumValue {
                    Value = (int)SwitchFaultSummary.Fault,
                    EnumStringId = SwitchFaultSummaryStr + SwitchFaultSummary.Fault.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty whatever the culture; the summary is read from FaultSummary.
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        #endregion
    }
}
