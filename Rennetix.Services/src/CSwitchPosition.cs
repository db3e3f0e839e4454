/*
 * Tracks a switch's current position and offers three positions to choose from, serialized through
 * DataContract. The constructor sets the current position to None and then builds the list. None
 * is not among the listed choices, so the starting value has no matching entry in
 * AvailableSwitchPosition. Value, the formatted string and the unit are always empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchPosition : CValue, ISwitchPosition
    {
        private SwitchPosition m_CurrentPosition;
        /// <summary>
        /// For example, PositionIn1 yields the id "SwitchPosition_PositionIn1".
        /// </summary>
        protected const string SWITCH_POSITION = "SwitchPosition_";

        public CSwitchPosition()
        {
            m_CurrentPosition = SwitchPosition.None;
            AssignAvailableSwitchPosition();
        }

        #region ISwitchPosition Members

        [DataMember]
        public SwitchPosition CurrentPosition
        {
            get { return m_CurrentPosition; }
            set { m_CurrentPosition = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchPosition { get; set; }

        public void AssignAvailableSwitchPosition()
        {
            // Builds a fresh list on each call, ordered PositionInZero, PositionIn1, PositionIn2,
            // each with the enum's integer as Value.
            AvailableSwitchPosition = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchPosition.PositionInZero,
                    EnumStringId = SWITCH_POSITION + SwitchPosition.PositionInZero.ToString() },
                new EnumValue {
                    Value = (int)SwitchPosition.PositionIn1,
                    EnumStringId = SWITCH_POSITION + SwitchPosition.PositionIn1.ToString() },
                new EnumValue {
                    Value = (int)SwitchPosition.PositionIn2,
                    EnumStringId = SWITCH_POSITION + SwitchPosition.PositionIn2.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Returns string.Empty directly, without the culture call the sibling classes make;
            // the result is the same empty text.
            get { return string.Empty; }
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
