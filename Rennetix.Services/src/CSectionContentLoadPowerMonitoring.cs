/*
 * Holds four integer settings, a power threshold and a hysteresis for each of two sources. On
 * InitializeValidation it registers one range rule per setting, bounded by 0 and 2000. As in the
 * other sections, its Value and formatted text are empty.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System;
    using System.Globalization;
    using Ixvetia.Validation;

    [DataContract]
    public class CSectionContentLoadPowerMonitoring : CCfgSectionContentBase, Setup.ISwitchLoadPowerMonitoring
    {
        #region Constructors

        /// <summary>
        /// Leaves all four settings at 0, the lower bound given to each range rule.
        /// </summary>
        public CSectionContentLoadPowerMonitoring()
        {
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public int Source1PowerThreshold { get; set; }

        [DataMember]
        public int Source1PowerHysteresis { get; set; }

        [DataMember]
        public int Source2PowerThreshold { get; set; }

        [DataMember]
        public int Source2PowerHysteresis { get; set; }

        #endregion Properties

        /// <summary>
        /// Runs the base setup first, then adds one rule per property to ValidationManager. Both
        /// threshold properties share one message id and both hysteresis properties share another,
        /// so the two sources report with the same text. Each rule also passes "0" and "2000" as
        /// text arguments beside the bounds.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => this.Source1PowerThreshold, new RangeValidator<int>(0, 2000), "DirisDeviceSourcePowerThresholdRangeValidation", new List<string> { 0.ToString(), 2000.ToString() });
            ValidationManager.SetRuleFor(() => this.Source1PowerHysteresis, new RangeValidator<int>(0, 2000), "DirisDeviceSourcePowerHysteresisRangeValidation", new List<string> { 0.ToString(), 2000.ToString() });
            ValidationManager.SetRuleFor(() => this.Source2PowerThreshold, new RangeValidator<int>(0, 2000), "DirisDeviceSourcePowerThresholdRangeValidation", new List<string> { 0.ToString(), 2000.ToString() });
            ValidationManager.SetRuleFor(() => this.Source2PowerHysteresis, new RangeValidator<int>(0, 2000), "DirisDeviceSourcePowerHysteresisRangeValidation", new List<string> { 0.ToString(), 2000.ToString() });
        }

        #region IValue implementation

        /// <summary>
        /// Empty string; the culture-aware ToString on a string returns it unchanged.
        /// </summary>
        public override string Value
        {
            get
            {
                string toReturn = string.Empty;
                return toReturn.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores its arguments and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        #endregion IValue implementation
    }
}
