/*
 * Holds an engine-exerciser configuration section as a list of schedule entries plus a minimum run
 * time, shaped for DataContract serialization. CSectionContentEngineExerciser owns the list of
 * CfgEngineExerciser entries and creates it empty. Each entry carries a mode, validation type,
 * frequency, start and end times and start and end weekdays. Only members marked DataMember travel
 * through serialization. The section's Value and unit are always empty, so its content is read
 * from the properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgEngineExerciser
    {
        /// <summary>
        /// Not a DataMember, so DataContract serialization does not carry it. DataContract
        /// deserialization does not run the constructor, so a deserialized entry holds null here
        /// unless something sets it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        public CfgEngineExerciser()
        {
            // Each new entry gets its own manager instance; entries never share one through this
            // constructor.
            ValidationManager = new ValidationManager();
        }

        [DataMember]
        public SwitchCustomMode CustomMode { get; set; }

        [DataMember]
        public SwitchCustomValidationType CustomValidationType { get; set; }

        [DataMember]
        public SwitchCustomFrequency CustomFrequency { get; set; }

        [DataMember]
        public DateTime CustomStartTime { get; set; }

        [DataMember]
        public DateTime CustomEndTime { get; set; }

        [DataMember]
        public InputCustomMeterWeekDay CustomStartWeekDay { get; set; }

        [DataMember]
        public InputCustomMeterWeekDay CustomEndWeekDay { get; set; }
    }

    [DataContract]
    public class CSectionContentEngineExerciser : CCfgSectionContentBase, ICfgSectionContentExerciser
    {
        public CSectionContentEngineExerciser()
        {
            // Starts empty rather than null so callers can add entries at once. Deserialization
            // skips this constructor, so a deserialized section's list comes only from the
            // serialized data.
            CustomList = new List<CfgEngineExerciser>();
        }

        #region Properties

        [DataMember]
        public List<CfgEngineExerciser> CustomList { get; set; }

        [DataMember]
        public int MinIdealTimeToRun { get; set; }

        #endregion

        #region CValue

        /// <summary>
        /// Value
        /// </summary>
        public override string Value
        {
            // Always empty, because this section has no single scalar value. ToFormattedString
            // below returns the same thing whatever format or provider it is given.
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion

        #region CUnit

        /// <summary>
        /// DefaultUnit
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }

        #endregion
    }
}
