/*
 * Holds the values recording setup as a list of per-load recordings, plus the MaxPoints, LogSize
 * and JbusVersion figures. Each CValueRecording gives a load's name, number and use flag, along
 * with lists of measurement value strings and option module service strings. Both classes are
 * plain data contracts, and the section's text members return empty strings.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Rennetix.Services.Setup;
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements the Values recording setup.
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    public class CSectionContentValuesRecording : CCfgSectionContentBase, ICfgSectionContentValuesRecording
    {
        #region Construction

        /// <summary>
        /// Starts with an empty list, so callers can add recordings without a null check.
        /// </summary>
        public CSectionContentValuesRecording()
        {
            ValueRecordings = new List<CValueRecording>();
        }
        #endregion

        #region ICfgSectionContentValuesRecording Members

        [DataMember]
        public IList<CValueRecording> ValueRecordings { get; set; }

        [DataMember]
        public int MaxPoints { get; set; }

        [DataMember]
        public int LogSize { get; set; }

        [DataMember]
        public double JbusVersion { get; set; }
        #endregion

        #region IValue Members
        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }

    [DataContract]
    public class CValueRecording
    {
        #region Construction

        /// <summary>
        /// Only MeasurementValues starts as an empty list; OptionModuleServices stays null until
        /// assigned, so code reading it must allow for null.
        /// </summary>
        public CValueRecording()
        {
            MeasurementValues = new List<string>();
        }
        #endregion

        #region Properties

        [DataMember]
        public string LoadName { get; set; }
        [DataMember]
        public bool IsLoadUsed { get; set; }

        [DataMember]
        public int LoadNumber { get; set; }

        [DataMember]
        public IList<string> MeasurementValues { get; set; }

        [DataMember]
        public IList<string> OptionModuleServices { get; set; }

        #endregion
    }
}
