/*
 * Holds the switch tests currently in progress as a list of SwitchTestInProgress values, alongside
 * the choices offered for them. The constructor starts the list empty and fills
 * AvailableTestInProgress with five entries, each pairing an enum's integer value with a string id
 * built from a fixed prefix and the enum name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchTestInProgress : CCfgSectionContentBase, ISwitchTestInProgress  
    {
        #region Private data
        /// <summary>
        /// Prefix for the string ids; for example SwitchTestInProgress.TOF gives
        /// "SwitchTestInProgress_TOF".
        /// </summary>
        protected const string SwitchTestInProgressStr = "SwitchTestInProgress_";
        #endregion

        public CSwitchTestInProgress()
        {
            TestInProgress = new List<SwitchTestInProgress>();
            AssignAvailableTestInProgress();
        }

        #region Public properties
        [DataMember]
        public List<SwitchTestInProgress> TestInProgress { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableTestInProgress { get; set; }      
        #endregion
        #region Public methods

        /// <summary>
        /// Replaces the list with a new one rather than appending, so calling it again yields the
        /// same five entries, None, TOF, EOF, TOL and EOL in that order, with no duplicates.
        /// </summary>
        public void AssignAvailableTestInProgress()
        {
            AvailableTestInProgress = new List<EnumValue>();
            AvailableTestInProgress.Add(new EnumValue() { Value = (int)SwitchTestInProgress.None, EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.None.ToString() });
            AvailableTestInProgress.Add(new EnumValue() { Value = (int)SwitchTestInProgress.TOF, EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.TOF.ToString() });
            AvailableTestInProgress.Add(new EnumValue() { Value = (int)SwitchTestInProgress.EOF, EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.EOF.ToString() });
            AvailableTestInProgress.Add(new EnumValue() { Value = (int)SwitchTestInProgress.TOL, EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.TOL.ToString() });
            AvailableTestInProgress.Add(new EnumValue() { Value = (int)SwitchTestInProgress.EOL, EnumStringId = SwitchTestInProgressStr + SwitchTestInProgress.EOL.ToString() });
        }
        

        #endregion
        #region  ICfgSectionChild Members

        /// <summary>
        /// Empty string, since the section has no single value to show.
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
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
