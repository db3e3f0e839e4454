/*
 * Holds the voltage threshold settings of two sources as a serializable section, one
 * CfgVoltageThreshold per source. Its IValue members report no value text, unit or formatting.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using Ixvetia.Validation;

using Rennetix.Services;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentVoltageThresholdAtys : CCfgSectionContentBase, ICfgSectionGeneralSettings
    {

        /// <summary>
        /// Creates both threshold objects so neither property is null after construction. Each
        /// object's ValidationManager stays unset until its own InitializeValidation is called, and
        /// deserialization does not run this constructor.
        /// </summary>
        public CSectionContentVoltageThresholdAtys()
            : base()
        {
            VoltageThresholdsSource1 = new CfgVoltageThreshold();
            VoltageThresholdsSource2 = new CfgVoltageThreshold();
        }

        [DataMember]
        public CfgVoltageThreshold VoltageThresholdsSource1
        {
            get;
            set;
        }

        [DataMember]
        public CfgVoltageThreshold VoltageThresholdsSource2
        {
            get;
            set;
        }

        #region IValue
        public override string Value
        {
            get
            {
                string result = string.Empty;
                return result.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        #endregion


    }
}
