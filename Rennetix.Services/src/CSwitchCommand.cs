/*
 * Models a switch's current command-or-alarm selection together with the choices offered for it,
 * for DataContract serialization. The constructor sets the current value to SetRTE and then fills
 * two option lists: eight command entries and five alarm or fault entries. Each entry pairs the
 * enum's integer with a string id built from a shared prefix and the enum name. Both lists draw on
 * the same SwitchCommandAlarm enum, so an entry is a command or an alarm only by which list holds
 * it. Value and unit are always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchCommand : CValue, ISwitchCommand
    {
        /// <summary>
        /// Backing field for CurrentCommandAlarm. It can hold any SwitchCommandAlarm value,
        /// including the ones that appear only in the alarm list.
        /// </summary>
        private SwitchCommandAlarm m_CurrentCommand;
        /// <summary>
        /// Prefix for every string id built here. For example, SetRTE becomes the id
        /// "SwitchCommandAlarm_SetRTE", with Value set to SetRTE's integer.
        /// </summary>
        protected const string SwitchCommandAlarmStr = "SwitchCommandAlarm_";

        public CSwitchCommand()
        {
            m_CurrentCommand = SwitchCommandAlarm.SetRTE;
            // Both lists are built on every construction. Calling either method again replaces its
            // list with a new one rather than appending to it.
            AssignAvailableSwitchCommand();
            AssignAvailableSwitchAlarm();
        }

        #region ISwitchCommand Members

        [DataMember]
        public SwitchCommandAlarm CurrentCommandAlarm
        {
            get { return m_CurrentCommand; }
            set { m_CurrentCommand = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchCommands { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableSwitchAlarm { get; set; }

        /// <summary>
        /// Builds a fresh list on each call, in a fixed order that is the order consumers receive.
        /// ClearAlarmsFaults and the external fault and alarm values are not in this list; they
        /// appear only in AvailableSwitchAlarm.
        /// </summary>
        public void AssignAvailableSwitchCommand()
        {
            AvailableSwitchCommands = new List<EnumValue> {

                new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetRTE,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetRTE.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.ClearTOF,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearTOF.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetTOF,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetTOF.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetTOL,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetTOL.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetEOF,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetEOF.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetEOL,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetEOL.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.ClearEOF,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearEOF.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.ClearEOL,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearEOL.ToString() }

                    };
        }

        /// <summary>
        /// Follows the same pattern as the command list, holding the clear entry and the four
        /// external fault and alarm entries. Because Value is the enum's integer, a picked entry's
        /// Value casts straight back to SwitchCommandAlarm.
        /// </summary>
        public void AssignAvailableSwitchAlarm()
        {
            AvailableSwitchAlarm = new List<EnumValue> {
                
                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.ClearAlarmsFaults,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearAlarmsFaults.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetExternalFault1,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalFault1.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetExternalFault2,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalFault2.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetExternalAlarm1,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalAlarm1.ToString() },

                    new EnumValue {
                    Value = (int)SwitchCommandAlarm.SetExternalAlarm2,
                    EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalAlarm2.ToString() }
                    };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty, because the state lives in CurrentCommandAlarm. ToFormattedString and
            // DefaultUnit likewise carry no text.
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
