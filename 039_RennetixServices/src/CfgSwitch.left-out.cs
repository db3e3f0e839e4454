/*
 * Holds a switch's current position and the list of positions offered for selection, as a data
 * contract that also fits the CValue value model. The constructor starts the position at None and
 * then builds the list. The text form ignores format and provider.
 */
using System.Collections.Generic;
using System.Globalization;
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchPosition : CValue, ISwitchPosition
    {
        private SwitchPosition m_CurrentPosition;

        // Attributes.
        protected const string SwitchPositionStr = "SwitchPosition_";

        private IList<EnumValue> m_availableSwitchPosition;

        public CSwitchPosition()
        {
            m_CurrentPosition = SwitchPosition.None;
            // Fills the list so a new instance offers three choices. None is the starting position
            // but is not one of those choices.
            AssignAvailableSwitchPosition();
        }

        [DataMember]
        public SwitchPosition CurrentPosition
        {
            get
            {
                return m_CurrentPosition;
            }
            set
            {
                m_CurrentPosition = value;
            }
        }

        /// <summary>
        /// DataContractSerializer does not run the constructor, so after deserialization this list
        /// holds only what was serialized.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSwitchPosition
        {
            get { return m_availableSwitchPosition; }
            set { m_availableSwitchPosition = value; }
        }

        /// <summary>
        /// Replaces the whole list on each call and drops any items a caller added. Each id is the
        /// prefix plus the enum name: PositionIn1 gives SwitchPosition_PositionIn1.
        /// </summary>
        public void AssignAvailableSwitchPosition()
        {
            AvailableSwitchPosition = new List<EnumValue>();
            AvailableSwitchPosition.Add(new EnumValue() { Value = (int)SwitchPosition.PositionInZero, EnumStringId = SwitchPositionStr + SwitchPosition.PositionInZero.ToString() });
            AvailableSwitchPosition.Add(new EnumValue() { Value = (int)SwitchPosition.PositionIn1, EnumStringId = SwitchPositionStr + SwitchPosition.PositionIn1.ToString() });
            AvailableSwitchPosition.Add(new EnumValue() { Value = (int)SwitchPosition.PositionIn2, EnumStringId = SwitchPositionStr + SwitchPosition.PositionIn2.ToString() });
        }

        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns Value unchanged, so format and provider have no effect.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }
}
