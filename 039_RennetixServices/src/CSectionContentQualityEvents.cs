/*
 * Defines the common quality-event section: voltage sag and swell thresholds and their hystereses,
 * serialized as data members, with range rules registered in InitializeValidation. Device-specific
 * subclasses extend that method by calling it first and then adding rules, while the B30 subclass
 * replaces it entirely. Value, ToFormattedString and DefaultUnit all yield an empty string.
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
    public class CSectionContentQualityEvents : CCfgSectionContentBase, ICfgSectionContentQualityEvents
    {
        public CSectionContentQualityEvents() { }

        public override void InitializeValidation()
        {
            // The base runs first, so the rules below are added to whatever manager the base
            // leaves in ValidationManager.
            base.InitializeValidation();

            // The sag limits sit below the swell limits: the sag threshold is bounded 5 to 95 and
            // the swell threshold 105 to 150, and each hysteresis 2 to 5. The bounds are also
            // passed as strings with the message key.
            this.ValidationManager.SetRuleFor(() => this.VoltageSagThreshold, new RangeValidator<int>(5, 95), "DirisVoltageDipsThresholdSAGRangeValidation", new List<string> { 5.ToString(), 95.ToString() });
            this.ValidationManager.SetRuleFor(() => this.VoltageSagHysteresis, new RangeValidator<int>(2, 5), "DirisVoltageDipsHysteresisSAGRangeValidation", new List<string> { 2.ToString(), 5.ToString() });
            this.ValidationManager.SetRuleFor(() => this.VoltageSwellThreshold, new RangeValidator<int>(105, 150), "DirisVoltageSurgeThresholdSWELLRangeValidation", new List<string> { 105.ToString(), 150.ToString() });
            this.ValidationManager.SetRuleFor(() => this.VoltageSwellHysteresis, new RangeValidator<int>(2, 5), "DirisVoltageSurgeHysteresisSWELLRangeValidation", new List<string> { 2.ToString(), 5.ToString() });
        }

        #region Serialization

        [DataMember]
        public int VoltageSagThreshold { get; set; }

        [DataMember]
        public int VoltageSagHysteresis { get; set; }

        [DataMember]
        public int VoltageSwellThreshold { get; set; }

        [DataMember]
        public int VoltageSwellHysteresis { get; set; }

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
