/*
 * Extends the quality-event section with current overload, cut-off and node pre-trigger settings
 * that the A60 and A80 sections inherit unchanged. InitializeValidation chains upward: the A60 or
 * A80 override calls this class's method, which first registers the base voltage rules and then
 * adds five more. These sections all report an empty Value and an empty unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentQualityEventsA6080 : CSectionContentQualityEvents
    {
        public CSectionContentQualityEventsA6080() { }

        public override void InitializeValidation()
        {
            // This must run before the rules below, so that the four inherited sag and swell rules
            // sit on the same manager as the five added here.
            base.InitializeValidation();

            // The overload limits mirror the swell limits: 105 to 150 for the threshold and 2 to 5
            // for the hysteresis.
            this.ValidationManager.SetRuleFor(() => this.CurrentOverloadThreshold, new RangeValidator<int>(105, 150), "DirisCurrentOverloadThresholdRangeValidation", new List<string> { 105.ToString(), 150.ToString() });
            this.ValidationManager.SetRuleFor(() => this.CurrentOverloadHysteresis, new RangeValidator<int>(2, 5), "DirisCurrentOverloadHysteresisRangeValidation", new List<string> { 2.ToString(), 5.ToString() });

            // Each rule checks one property alone. For example, a threshold of 10 with a
            // hysteresis of 40 passes both rules even though the hysteresis exceeds the threshold,
            // because no rule relates the two.
            this.ValidationManager.SetRuleFor(() => this.CutOffThreshold, new RangeValidator<int>(5, 50), "DirisCutOffThresholdRangeValidation", new List<string> { 5.ToString(), 50.ToString() });
            this.ValidationManager.SetRuleFor(() => this.CutOffHysteresis, new RangeValidator<int>(2, 49), "DirisCutOffHysteresisRangeValidation", new List<string> { 2.ToString(), 49.ToString() });
            // The pre-trigger is bounded 0 to 100, and it is the only rule in this class whose
            // lower bound is zero.
            this.ValidationManager.SetRuleFor(() => this.NodePreTrigger, new RangeValidator<int>(0, 100), "DirisNodePreTriggerRangeValidation", new List<string> { 0.ToString(), 100.ToString() });
        }

        #region Serialization
        [DataMember]
        public int CurrentOverloadThreshold { get; set; }

        [DataMember]
        public int CurrentOverloadHysteresis { get; set; }

        /// <summary>
        /// This property is separate from the CutOffThreshold declared in
        /// CSectionContentQualityEventsB30. That sibling class has its own wider rule of 1 to 50.
        /// </summary>
        [DataMember]
        public int CutOffThreshold { get; set; }

        [DataMember]
        public int CutOffHysteresis { get; set; }

        [DataMember]
        public int NodePreTrigger { get; set; }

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

    [DataContract]
    public class CSectionContentQualityEventsA60 : CSectionContentQualityEventsA6080
    {
        public CSectionContentQualityEventsA60() { }

        /// <summary>
        /// Adds nothing, so A60 validates with exactly the rules of
        /// CSectionContentQualityEventsA6080.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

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

    [DataContract]
    public class CSectionContentQualityEventsA80 : CSectionContentQualityEventsA6080
    {
        public CSectionContentQualityEventsA80() { }

        /// <summary>
        /// The same chain applies to A80, so A60 and A80 share identical rules and data members.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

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
