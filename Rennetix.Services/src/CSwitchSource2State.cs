/*
 * Holds two views of source 2: a SwitchSourceState and a SwitchSourceRealTimeState, each with its
 * own option list, for DataContract serialization. The constructor sets Source2State to Available
 * and builds both lists. It never assigns RealTimeState, so that value starts at the enum type's
 * default, the value zero. Every string id in both lists is built with the one
 * "SwitchSourceState_" prefix plus the member name. Value, the formatted string and the unit are
 * always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchSource2State : CCfgSectionContentBase, ISwitchSource2State
    {
        private SwitchSourceState m_Source2State;
        /// <summary>
        /// Not set in the constructor, so it holds zero cast to SwitchSourceRealTimeState until
        /// RealTimeState is assigned.
        /// </summary>
        private SwitchSourceRealTimeState m_RealTimeState;

        /// <summary>
        /// This prefix is used for both lists, including the real-time entries, which are a
        /// different enum from the one the prefix is named after.
        /// </summary>
        protected const string SwitchSource2StateStr = "SwitchSourceState_";

        public CSwitchSource2State()
        {

            m_Source2State = SwitchSourceState.Available;
            AssignAvailableSource2State();
            // The real-time list is built independently of the state list; the order of these two
            // calls does not affect either result.
            AssignAvailableSource2RealTimeState();
        }

        #region ISwitchSource2State Members
        [DataMember]
        public SwitchSourceState Source2State
        {
            get { return m_Source2State; }
            set { m_Source2State = value; }
        }

        [DataMember]
        public SwitchSourceRealTimeState RealTimeState
        {
            get { return m_RealTimeState; }
            set { m_RealTimeState = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSource2State { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableSource2RealTimeState { get; set; }

        public void AssignAvailableSource2State()
        {
            // Gives the same three options, in the same order, as CSwitchSource1State's list.
            AvailableSource2State = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchSourceState.UnderThresholdBusBar,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceState.UnderThresholdBusBar.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceState.Present,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceState.Present.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceState.Available,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceState.Available.ToString() } };
        }

        public void AssignAvailableSource2RealTimeState()
        {
            // Six entries in a fixed order. For example, Cranking yields
            // "SwitchSourceState_Cranking" with Cranking's integer as Value. Availabale is used as
            // the enum defines it, so its id ends in that spelling.
            AvailableSource2RealTimeState = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchSourceRealTimeState.Unavailable,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.Unavailable.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceRealTimeState.OnStandBy,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.OnStandBy.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceRealTimeState.Availabale,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.Availabale.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceRealTimeState.Cranking,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.Cranking.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceRealTimeState.ExercisingTestOnLoad,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.ExercisingTestOnLoad.ToString() },
                new EnumValue {
                    Value = (int)SwitchSourceRealTimeState.ExercisingTestOffLoad,
                    EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.ExercisingTestOffLoad.ToString() }
                    };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty; both states are read from their own properties.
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
