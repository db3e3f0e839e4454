/*
 * Holds the list of pulse output settings for a configuration section, starting empty and
 * serialized as a data contract; its text value, formatted output and unit are all empty strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CSectionContentPulseOutputs.
    /// </summary>
    [DataContract]
    public class CSectionContentPulseOutputs : CCfgSectionContentBase, ICfgSectionPulseOutputs
    {
        public CSectionContentPulseOutputs()
        {
            // Starts as an empty list so callers can add outputs without a null check, though the
            // public setter can still replace it.
            PulseOutputs = new List<CfgPulseOutput>();
        }

        #region Methods

        #endregion Methods

        #region Properties

        [DataMember]
        public List<CfgPulseOutput> PulseOutputs { get; set; }

        public override string Value
        {
            get
            {
                var id = string.Empty;
                return id.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit { get { return string.Empty; } }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion Properties
    }
}
