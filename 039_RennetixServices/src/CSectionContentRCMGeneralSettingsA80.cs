/*
 * Serializes the general RCM settings for the A80 as a configuration section: several enum-typed
 * modes plus two alarm-start delays held as doubles. InitializeValidation adds range rules only
 * for the two delays, on top of whatever the base registers. The enum-typed properties get no
 * rule.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentRCMGeneralSettingsA80 : CCfgSectionContentBase, ICfgSectionContentRCMGeneralSettings
    {
        public CSectionContentRCMGeneralSettingsA80()
        {
            var validationManager = new ValidationManager();
        }

        public override void InitializeValidation()
        {
            // The base runs first, so the delay rules are added to the manager it leaves in
            // ValidationManager rather than to one built here.
            base.InitializeValidation();
            // Both delays share the bounds 0 and 10 as doubles, so a fractional value such as 2.5
            // falls inside the range. The bounds are passed as strings with the message key.
            this.ValidationManager.SetRuleFor(() => this.DelayOnIdnAlarmStart, new RangeValidator<double>(0, 10), "RCMDelayOnIdnAlarmStartRangeValidation", new List<string> { 0.ToString(), 10.ToString() });
            this.ValidationManager.SetRuleFor(() => this.DelayOnIpeAlarmStart, new RangeValidator<double>(0, 10), "RCMDelayOnIpeAlarmStartRangeValidation", new List<string> { 0.ToString(), 10.ToString() });
        }

        #region Serialization
        [DataMember]
        public RCMAverageRMSCurvesStreamPeriod LongCurvesStreamPeriod { get; set; }

        [DataMember]
        public RCMAverageRMSCurvesTriggeringEvent LongCurvesTriggeringEvent { get; set; }

        [DataMember]
        public RCMTriggerSynchronization TriggerSynchronization { get; set; }

        [DataMember]
        public RCMValidationType ValidationType { get; set; }

        [DataMember]
        public RCMSensorConfiguration SensorConfiguration { get; set; }

        [DataMember]
        public double DelayOnIdnAlarmStart { get; set; }

        [DataMember]
        public double DelayOnIpeAlarmStart { get; set; }

        [DataMember]
        public RCMIpeMeasureActivation IpeMeasureActivation { get; set; }

        #endregion

        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, which is always empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
    }
}
