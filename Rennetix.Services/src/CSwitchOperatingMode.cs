/*
 * Keeps a switch's operating mode and the three modes it may be set to (Auto, Inhibit and
 * RemoteControl) as DataContract members. Construction sets Auto and fills the option list. Each
 * option's Value is the mode's integer, and its string id is the prefix plus the mode name. The
 * setter accepts any SwitchOperatingMode without checking it against the list. Value, the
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
    public class CSwitchOperatingMode : CValue, ISwitchOperatingMode
    {
        private SwitchOperatingMode m_CurrentOperatingMode;
        /// <summary>
        /// For example, RemoteControl yields the id "SwitchOperatingMode_RemoteControl", paired
        /// with RemoteControl's integer.
        /// </summary>
        protected const string SwitchOperatingModeStr = "SwitchOperatingMode_";

        public CSwitchOperatingMode()
        {
           
            m_CurrentOperatingMode = SwitchOperatingMode.Auto;
            AssignAvailableSwitchOperatingMode();
        }

        #region ISwitchOperatingMode Members

        [DataMember]
        public SwitchOperatingMode CurrentOperatingMode
        {
            get { return m_CurrentOperatingMode; }
            set { m_CurrentOperatingMode = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchOperatingMode { get; set; }

        public void AssignAvailableSwitchOperatingMode()
        {
            // Assigns a new list on each call, so running it again resets the options to these
            // three in this order.
            AvailableSwitchOperatingMode = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchOperatingMode.Auto,
                    EnumStringId = SwitchOperatingModeStr + SwitchOperatingMode.Auto.ToString() },
                new EnumValue {
                    Value = (int)SwitchOperatingMode.Inhibit,
                    EnumStringId = SwitchOperatingModeStr + SwitchOperatingMode.Inhibit.ToString() },
                new EnumValue {
                    Value = (int)SwitchOperatingMode.RemoteControl,
                    EnumStringId = SwitchOperatingModeStr + SwitchOperatingMode.RemoteControl.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty; the mode is read from CurrentOperatingMode and not from any text
            // value.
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
