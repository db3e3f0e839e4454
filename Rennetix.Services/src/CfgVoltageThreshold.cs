/*
 * Holds one source's voltage, frequency and unbalance thresholds and hysteresis values as
 * serializable numbers. The properties do no checking themselves. InitializeValidation must be
 * called to create ValidationManager and attach one RangeValidator per property, each with a
 * message key and its bounds given as strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgVoltageThreshold
    {
        /// <summary>
        /// Leaves every threshold at zero and ValidationManager null.
        /// </summary>
        public CfgVoltageThreshold()
        {


        }//eo CTor

        /// <summary>
        /// Not a data member, so it is not serialized; it is null until InitializeValidation runs.
        /// </summary>
        public ValidationManager ValidationManager
        {
            get;
            set;
        }
        /// <summary>
        /// Replaces any existing manager, then registers ten rules, one per property. Voltage and
        /// frequency use identical bounds: upper thresholds 102 to 130 and lower thresholds 60 to
        /// 98. The upper hysteresis range is the upper threshold range shifted down by one (101 to
        /// 129), and the lower one is shifted up by one (61 to 99). Each value is checked on its
        /// own; no rule relates a threshold to its hysteresis. Unbalance allows 0 to 30 for the
        /// threshold and 0 to 29 for the hysteresis.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            //Overvoltage threshold
            ValidationManager.SetRuleFor(() => OverVoltageThreshold, new RangeValidator<int>(102, 130), "ATySOverVoltageThresholdRangeValidation", new List<string>() { 102.ToString(), 130.ToString() });

            //Undervoltage threshold
            ValidationManager.SetRuleFor(() => UnderVoltageThreshold, new RangeValidator<int>(60, 98), "ATySUnderVoltageThresholdRangeValidation", new List<string>() { 60.ToString(), 98.ToString() });

            //Overvoltage hysteresis
            ValidationManager.SetRuleFor(() => OverVoltageHystresis, new RangeValidator<int>(101, 129), "ATySOverVoltageHystresisRangeValidation", new List<string>() { 101.ToString(), 129.ToString() });

            //Undervoltage hystersis
            ValidationManager.SetRuleFor(() => UnderVoltageHystersis, new RangeValidator<int>(61, 99), "ATySUnderVoltageHystersisRangeValidation", new List<string>() { 61.ToString(), 99.ToString() });

            //Overfrequency threshold
            ValidationManager.SetRuleFor(() => OverFrequencyThreshold, new RangeValidator<double>(102, 130), "ATySOverFrequencyThresholdRangeValidation", new List<string>() { 102.ToString(), 130.ToString() });

            //Underfrequency threshold
            ValidationManager.SetRuleFor(() => UnderFrequencyThreshold, new RangeValidator<double>(60, 98), "ATySUnderFrequencyThresholdRangeValidation", new List<string>() { 60.ToString(), 98.ToString() });

            //Overfrequency hystersis
            ValidationManager.SetRuleFor(() => OverFrequencyHystersis, new RangeValidator<double>(101, 129), "ATySOverFrequencyHystersisRangeValidation", new List<string>() { 101.ToString(), 129.ToString() });

            //Underfrequency hystersis
            ValidationManager.SetRuleFor(() => UnderFrequencyHystersis, new RangeValidator<double>(61, 99), "ATySUnderFrequencyHystersisRangeValidation", new List<string>() { 61.ToString(), 99.ToString() });

            //Voltage unbalance threshold
            ValidationManager.SetRuleFor(() => UnbalancedVoltageThreshold, new RangeValidator<int>(0, 30), "ATySUnbalancedVoltageThresholdRangeValidation", new List<string>() { 0.ToString(), 30.ToString() });

            //Voltage unbalance hystersis
            ValidationManager.SetRuleFor(() => UnbalancedVoltageHystersis, new RangeValidator<int>(0, 29), "ATySUnbalancedVoltageHystersisRangeValidation", new List<string>() { 0.ToString(), 29.ToString() });
        }

        [DataMember]
        public int OverVoltageThreshold
        {
            get;
            set;
        }
        [DataMember]
        public int UnderVoltageThreshold
        {
            get;
            set;
        }
        [DataMember]
        public int OverVoltageHystresis
        {
            get;
            set;
        }
        [DataMember]
        public int UnderVoltageHystersis
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as double, so its rule uses RangeValidator&lt;double&gt;; the integer bounds 102
        /// and 130 convert implicitly to double.
        /// </summary>
        [DataMember]
        public double OverFrequencyThreshold
        {
            get;
            set;
        }
        [DataMember]
        public double UnderFrequencyThreshold
        {
            get;
            set;
        }
        [DataMember]
        public double OverFrequencyHystersis
        {
            get;
            set;
        }
        [DataMember]
        public double UnderFrequencyHystersis
        {
            get;
            set;
        }
        /// <summary>
        /// Its rule, 0 to 30, and the hysteresis rule, 0 to 29, are the only ones in this class
        /// whose lower bound is zero.
        /// </summary>
        [DataMember]
        public int UnbalancedVoltageThreshold
        {
            get;
            set;
        }
        [DataMember]
        public int UnbalancedVoltageHystersis
        {
            get;
            set;
        }
    }

}
