/*
 * Stores which supply a switch prefers and the three priorities it may take (Network, Source1 and
 * Source2), for DataContract serialization. The constructor sets Source1 and then fills the option
 * list with each priority's integer and a prefixed name id. The setter does not check values
 * against the list. Value, the formatted string and the unit are always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchPriority : CValue, ISwitchPriority
    {
        private SwitchPriority m_CurrentPriority;
        /// <summary>
        /// For example, Network gives the id "SwitchPriority_Network".
        /// </summary>
        protected const string SwitchPriorityStr = "SwitchPriority_";

        public CSwitchPriority()
        {
            // The default, Source1, is the second entry in the list built next, not the first.
            m_CurrentPriority = SwitchPriority.Source1;
            AssignAvailableSwitchPriority();
        }

        #region ISwitchPriority Members

        [DataMember]
        public SwitchPriority CurrentPriority
        {
            get { return m_CurrentPriority; }
            set { m_CurrentPriority = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchPriority { get; set; }

        public void AssignAvailableSwitchPriority()
        {
            // Replaces the list on each call and keeps the order Network, Source1, Source2;
            // consumers see the options in this order.
            AvailableSwitchPriority = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchPriority.Network,
                    EnumStringId = SwitchPriorityStr + SwitchPriority.Network.ToString() },
                new EnumValue {
                    Value = (int)SwitchPriority.Source1,
                    EnumStringId = SwitchPriorityStr + SwitchPriority.Source1.ToString() },
                new EnumValue {
                    Value = (int)SwitchPriority.Source2,
                    EnumStringId = SwitchPriorityStr + SwitchPriority.Source2.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty, because the priority is carried only by CurrentPriority.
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
