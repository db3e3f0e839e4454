/*
 * Holds four integer voltage sag and swell settings of a configuration section and registers a
 * range rule for each when validation is initialized. InitializeValidation runs the base
 * initialization first, then attaches each rule to one property, passing the bounds both to the
 * validator and, as strings, to the message. The text value, formatted output and unit are empty
 * strings, so the content is carried only by its serialized members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CSectionContentQualityEvents.
    /// </summary>
    [DataContract]
    public class CSectionContentQualityEvents : CCfgSectionContentBase, ICfgSectionContentQualityEvents
    {
        #region Constructors

        public CSectionContentQualityEvents()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Sag threshold must fall within 5 to 95; the two bound strings fill the message named
            // by the key, so changing a limit means changing both the validator and the list.
            ValidationManager.SetRuleFor(
                () => VoltageSagThreshold,
                new RangeValidator<int>(5, 95),
                "DirisVoltageDipsThresholdSAGRangeValidation",
                new List<string> { 5.ToString(), 95.ToString() });

            // Both hysteresis rules share the 2 to 5 range, for sag here and for swell below.
            ValidationManager.SetRuleFor(
                () => VoltageSagHysteresis,
                new RangeValidator<int>(2, 5),
                "DirisVoltageDipsHysteresisSAGRangeValidation",
                new List<string> { 2.ToString(), 5.ToString() });

            // The swell threshold range starts at 105, above the whole 5 to 95 sag threshold
            // range, so the two ranges never overlap.
            ValidationManager.SetRuleFor(
                () => VoltageSwellThreshold,
                new RangeValidator<int>(105, 150),
                "DirisVoltageSurgeThresholdSWELLRangeValidation",
                new List<string> { 105.ToString(), 150.ToString() });

            ValidationManager.SetRuleFor(
                () => VoltageSwellHysteresis,
                new RangeValidator<int>(2, 5),
                "DirisVoltageSurgeHysteresisSWELLRangeValidation",
                new List<string> { 2.ToString(), 5.ToString() });
        }

        #endregion Methods

        #region Properties

        [DataMember]
        public int VoltageSagThreshold { get; set; }

        [DataMember]
        public int VoltageSagHysteresis { get; set; }

        [DataMember]
        public int VoltageSwellThreshold { get; set; }

        [DataMember]
        public int VoltageSwellHysteresis { get; set; }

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
