/*
 * Holds the voltage threshold settings of a two-source switch, one CfgVoltageThreshold per source,
 * exposed as serialized properties. The constructor creates both objects, so a new instance starts
 * with two separate threshold sets. The IValue members report an empty value with no unit.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// SectionContentVoltageThreshold management class
    /// </summary>
    [DataContract()]
    public class CSectionContentVoltageThresholdAtys : CCfgSectionContentBase
    {
        #region Members

        private CfgVoltageThreshold voltageThresholdsSource1;
        private CfgVoltageThreshold voltageThresholdsSource2;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the two objects separately, so changing one source's thresholds never affects
        /// the other's.
        /// </summary>
        public CSectionContentVoltageThresholdAtys()
            : base()
        {
            VoltageThresholdsSource1 = new CfgVoltageThreshold();
            VoltageThresholdsSource2 = new CfgVoltageThreshold();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Serialized, and replaceable through the setter, which accepts any object, including
        /// null.
        /// </summary>
        [DataMember]
        public CfgVoltageThreshold VoltageThresholdsSource1
        {
            get { return voltageThresholdsSource1; }
            set { this.voltageThresholdsSource1 = value; }
        }

        [DataMember]
        public CfgVoltageThreshold VoltageThresholdsSource2
        {
            get { return voltageThresholdsSource2; }
            set { this.voltageThresholdsSource2 = value; }
        }
        #endregion

        #region IValue

        /// <summary>
        /// Always yields an empty string; the thresholds are read through the two properties
        /// instead.
        /// </summary>
        public override string Value
        {
            get
            {
                String valueInt = string.Empty;
                return valueInt.ToString(CultureInfo.InvariantCulture);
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
            get { return "";
            }
        }

        #endregion
    }
}
