/*
 * Models the B30 quality-event section, which adds a voltage reference and a cut-off threshold and
 * hysteresis to the sag and swell settings. It validates all of these except the reference with
 * its own wider ranges. Its InitializeValidation does not chain to the base, so none of the base's
 * rules apply here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentQualityEventsB30 : CSectionContentQualityEvents
    {
        public CSectionContentQualityEventsB30()
        {
        }

        public override void InitializeValidation()
        {
            // A new manager replaces any existing one, and base.InitializeValidation is never
            // called. As a result the base's narrower ranges, such as sag 5 to 95, are not
            // registered here. The same message keys are reused with these bounds.
            this.ValidationManager = new Ixvetia.Validation.ValidationManager();

            this.ValidationManager.SetRuleFor(() => this.VoltageSagThreshold, new Ixvetia.Validation.RangeValidator<int>(1, 100), "DirisVoltageDipsThresholdSAGRangeValidation", new List<string> { 1.ToString(), 100.ToString() });
            // For example, a sag hysteresis of 10 fails the base's 2 to 5 rule but lies inside the
            // 0 to 20 range registered here.
            this.ValidationManager.SetRuleFor(() => this.VoltageSagHysteresis, new Ixvetia.Validation.RangeValidator<int>(0, 20), "DirisVoltageDipsHysteresisSAGRangeValidation", new List<string> { 0.ToString(), 20.ToString() });

            this.ValidationManager.SetRuleFor(() => this.VoltageSwellThreshold, new Ixvetia.Validation.RangeValidator<int>(100, 150), "DirisVoltageSurgeThresholdSWELLRangeValidation", new List<string> { 100.ToString(), 150.ToString() });
            this.ValidationManager.SetRuleFor(() => this.VoltageSwellHysteresis, new Ixvetia.Validation.RangeValidator<int>(0, 20), "DirisVoltageSurgeHysteresisSWELLRangeValidation", new List<string> { 0.ToString(), 20.ToString() });

            this.ValidationManager.SetRuleFor(() => this.CutOffThreshold, new Ixvetia.Validation.RangeValidator<int>(1, 50), "DirisCutOffThresholdRangeValidation", new List<string> { 1.ToString(), 50.ToString() });
            this.ValidationManager.SetRuleFor(() => this.CutOffHysteresis, new Ixvetia.Validation.RangeValidator<int>(0, 20), "DirisCutOffHysteresisRangeValidation", new List<string> { 0.ToString(), 20.ToString() });
        }

        #region Serialization

        /// <summary>
        /// Serialized, but given no range rule.
        /// </summary>
        [DataMember]
        public ReferenceVoltage VoltageReference { get; set; }

        [DataMember]
        public int CutOffThreshold { get; set; }

        [DataMember]
        public int CutOffHysteresis { get; set; }

        #endregion Serialization

        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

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
