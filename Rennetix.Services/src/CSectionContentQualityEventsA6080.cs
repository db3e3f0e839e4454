/*
 * Adds current overload, cut-off and pre-trigger settings to the voltage sag and swell settings
 * and validates all of them. InitializeValidation calls the parent first, which registers the four
 * voltage rules, then attaches five more range rules for the new properties, so an instance
 * initialized here carries nine rules from these two classes. Its text value, formatted output and
 * unit are empty strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CSectionContentQualityEventsA6080.
    /// </summary>
    [DataContract]
    public class CSectionContentQualityEventsA6080 : CSectionContentQualityEvents
    {
        #region Constructors

        public CSectionContentQualityEventsA6080()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // Registers the four inherited voltage rules; A60 and A80 call this override and so
            // get all nine.
            base.InitializeValidation();
            // The overload threshold shares the 105 to 150 range used for voltage swell.
            ValidationManager.SetRuleFor(
                () => CurrentOverloadThreshold,
                new RangeValidator<int>(105, 150),
                "DirisCurrentOverloadThresholdRangeValidation",
                new List<string> { 105.ToString(), 150.ToString() });

            ValidationManager.SetRuleFor(
                () => CurrentOverloadHysteresis,
                new RangeValidator<int>(2, 5),
                "DirisCurrentOverloadHysteresisRangeValidation",
                new List<string> { 2.ToString(), 5.ToString() });

            ValidationManager.SetRuleFor(
                () => CutOffThreshold,
                new RangeValidator<int>(5, 50),
                "DirisCutOffThresholdRangeValidation",
                new List<string> { 5.ToString(), 50.ToString() });

            // Cut-off hysteresis may go up to 49, one below the 50 cap on the cut-off threshold;
            // each rule checks its own property, so no rule ties the hysteresis to the chosen
            // threshold.
            ValidationManager.SetRuleFor(
                () => CutOffHysteresis,
                new RangeValidator<int>(2, 49),
                "DirisCutOffHysteresisRangeValidation",
                new List<string> { 2.ToString(), 49.ToString() });

            // Pre-trigger is the only setting here whose range starts at 0.
            ValidationManager.SetRuleFor(
                () => NodePreTrigger,
                new RangeValidator<int>(0, 100),
                "DirisNodePreTriggerRangeValidation",
                new List<string> { 0.ToString(), 100.ToString() });
        }

        #endregion Methods

        #region Properties

        [DataMember]
        public int CurrentOverloadThreshold { get; set; }

        [DataMember]
        public int CurrentOverloadHysteresis { get; set; }

        [DataMember]
        public int CutOffThreshold { get; set; }

        [DataMember]
        public int CutOffHysteresis { get; set; }

        [DataMember]
        public int NodePreTrigger { get; set; }

        public override string Value
        {
            get
            {
                var id = string.Empty;
                return id.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit { get { return ""; } }

        #endregion Properties
    }
}
