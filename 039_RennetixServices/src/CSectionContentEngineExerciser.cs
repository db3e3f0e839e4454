/*
 * Holds an exerciser section: a list of CfgEngineExerciser entries plus a minimum run time,
 * serialized as data-contract members, with an empty value, unit and formatted string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentEngineExerciser : CCfgSectionContentBase, ICfgSectionContentExerciser
    {
        #region Public properties
        [DataMember]
        public List<CfgEngineExerciser> CustomList { get; set; }

        [DataMember]
        public int MinIdealTimeToRun { get; set; }
        #endregion Public properties

        /// <summary>
        /// Starting with an empty list lets callers add entries to CustomList on a new instance
        /// without a null check.
        /// </summary>
        public CSectionContentEngineExerciser()
        {
            CustomList = new List<CfgEngineExerciser>();
        }

        #region  ICfgSectionChild Members

        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns the empty Value.
        /// </summary>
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
