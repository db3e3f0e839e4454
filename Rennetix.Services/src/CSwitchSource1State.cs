/*
 * Holds the state of source 1 and the three states offered for it, for DataContract serialization.
 * The constructor sets Available and builds the options UnderThresholdBusBar, Present and
 * Available. Each option has the enum's integer as Value and the prefix plus the member name as
 * its string id. The property maps directly to the private field with no checks. Value, the
 * formatted string and the unit are always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchSource1State : CCfgSectionContentBase, ISwitchSource1State
    {
        private SwitchSourceState m_SourceIState;
        /// <summary>
        /// For example, Present gives the id "SwitchSourceState_Present".
        /// </summary>
        protected const string SwitchSourceIStateStr = "SwitchSourceState_";

        public CSwitchSource1State()
        {

            // Available is the last entry in the list built next, so the default matches the final
            // option.
            m_SourceIState = SwitchSourceState.Available;
            AssignAvailableSourceIState();
        }

        #region ISwitchSource1State Members

        [DataMember]
        public SwitchSourceState Source1State
        {
            get { return m_SourceIState; }
            set { m_SourceIState = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSourceIState { get; set; }

        public void AssignAvailableSourceIState()
        {
            // Replaces the list on each call, in the fixed order UnderThresholdBusBar, Present,
            // Available.
            AvailableSourceIState = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchSourceState.UnderThresholdBusBar,
                    EnumStringId = SwitchSourceIStateStr + SwitchSourceState.UnderThresholdBusBar.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceState.Present,
                    EnumStringId = SwitchSourceIStateStr + SwitchSourceState.Present.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceState.Available,
                    EnumStringId = SwitchSourceIStateStr + SwitchSourceState.Available.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty; the state is carried by Source1State.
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
