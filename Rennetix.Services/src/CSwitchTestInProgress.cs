/*
 * Holds the tests a switch reports as in progress, as a list of SwitchTestInProgress values, plus
 * the five values offered for display, for DataContract serialization. The constructor creates the
 * list empty and builds the options None, TOF, EOF, TOL and EOL. Because the current state is a
 * List, it can hold any number of entries, and the code does not prevent duplicates. Value, the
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
    public class CSwitchTestInProgress : CCfgSectionContentBase, ISwitchTestInProgress
    {
        /// <summary>
        /// For example, TOL gives the id "SwitchTestInProgress_TOL".
        /// </summary>
        protected const string SwitchTestInProgressStr = "SwitchTestInProgress_";

        public CSwitchTestInProgress()
        {
            // Starts empty rather than null so entries can be added at once. Deserialization skips
            // the constructor, so a deserialized list comes only from the data.
            TestInProgress = new List<SwitchTestInProgress>();
            AssignAvailableTestInProgress();
        }

        #region ISwitchTestInProgress Members

        [DataMember]
        public List<SwitchTestInProgress> TestInProgress { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableTestInProgress { get; set; }

        public void AssignAvailableTestInProgress()
        {
            // Replaces the options on each call, in the order None, TOF, EOF, TOL, EOL, each with
            // the enum's integer as Value.
            AvailableTestInProgress = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchTestInProgress.None,
                    EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.None.ToString() },
                new EnumValue {
                    Value = (int)SwitchTestInProgress.TOF,
                    EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.TOF.ToString() },
                new EnumValue {
                    Value = (int)SwitchTestInProgress.EOF,
                    EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.EOF.ToString() },
                new EnumValue {
                    Value = (int)SwitchTestInProgress.TOL,
                    EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.TOL.ToString() },
                new EnumValue {
                    Value = (int)SwitchTestInProgress.EOL,
                    EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.EOL.ToString() }
            };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty; the tests in progress are read from TestInProgress.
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
