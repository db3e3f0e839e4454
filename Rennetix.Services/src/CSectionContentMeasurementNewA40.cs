/*
 * Extends the B30 measurement section with option lists and extra range checks. After the base
 * constructor, the constructor fills three option lists: integration periods, synchronisation
 * sources and average/min/max modes. Each entry pairs an enum member's integer value with a string
 * id made from a prefix and the member name. InitializeValidation keeps the base rules and adds
 * three range rules on the same manager. The section carries no single value: Value and
 * ToFormattedString give an empty string, and the default unit is empty.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services.Setup;
    using Ixvetia.Validation;

    [DataContract]
    public class CSectionContentMeasurementNewA40 : CSectionContentMeasurementB30
    {
        #region Constructors

        public CSectionContentMeasurementNewA40()
            : base()
        {
            // These calls run after the base constructor, so each list replaces whatever the
            // property held before. This includes the inherited AvailableIntegrationPeriod and
            // AvailableSynchroSource.
            this.AssignAvailableMemoryIntegrationPeriod();
            this.AssignAvailableSynchroSource();
            this.AssignAvailableAverageMinMaxMode();
        }

        #endregion

        /// <summary>
        /// Property AverageMinMaxMode
        /// </summary>
        [DataMember]
        public AverageMinMaxMode AverageMinMaxMode
        {
            get;
            set;
        }

        /// <summary>
        /// Property AvailableAverageMinMaxMode
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableAverageMinMaxMode
        {
            get;
            set;
        }

        /// <summary>
        /// Property Product HistoLogger
        /// </summary>
        [DataMember]
        public SynchroSource ProductHistoLogger
        {
            get;
            set;
        }

        /// <summary>
        /// Property Product HistoLogger Period
        /// </summary>
        [DataMember]
        public int ProductHistoLoggerPeriod
        {
            // Kept between 10 and 1440 by the rule added in InitializeValidation.
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSources
        {
            get;
            set;
        }

        /// <summary>
        /// Prefix for integration period ids; for example, OneMinute gets the id
        /// IntegrationPeriod_OneMinute.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_" ;

        /// <summary>
        /// Prefix for synchronisation source ids; for example, InternalRTC gets
        /// B30SynchroSource_InternalRTC.
        /// </summary>
        protected const string B30SynchroSourceStr = "B30SynchroSource_";

        /// <summary>
        /// Prefix for mode ids; for example, Envelope gets AverageMinMaxMode_Envelope.
        /// </summary>
        protected const string AverageMinMaxModeStr = "AverageMinMaxMode_";

        #region Public Methods

        public void AssignAvailableMemoryIntegrationPeriod()
        {
            // Builds a new list of twelve periods in ascending order, from OneMinute to
            // SixtyMinutes. Value holds the member converted with Convert.ToInt32, and
            // EnumStringId holds the prefix plus the member name.
            this.AvailableIntegrationPeriod = new List<EnumValue>();
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.OneMinute), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.OneMinute.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.TwoMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.ThreeMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThreeMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.FourMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FourMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.FiveMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.SixMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.TenMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.TwelveMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwelveMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.FifteenMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.TwentyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.ThirtyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            this.AvailableIntegrationPeriod.Add(new EnumValue { Value = Convert.ToInt32(IntegrationPeriod.SixtyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }

        public void AssignAvailableSynchroSource()
        {
            // Four sources in this order: InternalRTC, ExternalInput, ExternalCOmmunication and
            // TopSynchroMaster. Each id uses the member name exactly as spelled, e.g.
            // B30SynchroSource_ExternalCOmmunication.
            this.AvailableSynchroSource = new List<EnumValue>();
            this.AvailableSynchroSource.Add(new EnumValue { Value = Convert.ToInt32(B30SynchroSource.InternalRTC), EnumStringId = B30SynchroSourceStr + B30SynchroSource.InternalRTC.ToString() });
            this.AvailableSynchroSource.Add(new EnumValue { Value = Convert.ToInt32(B30SynchroSource.ExternalInput), EnumStringId = B30SynchroSourceStr + B30SynchroSource.ExternalInput.ToString() });
            this.AvailableSynchroSource.Add(new EnumValue { Value = Convert.ToInt32(B30SynchroSource.ExternalCOmmunication), EnumStringId = B30SynchroSourceStr + B30SynchroSource.ExternalCOmmunication.ToString() });
            this.AvailableSynchroSource.Add(new EnumValue { Value = Convert.ToInt32(B30SynchroSource.TopSynchroMaster), EnumStringId = B30SynchroSourceStr + B30SynchroSource.TopSynchroMaster.ToString() });
        }

        public void AssignAvailableAverageMinMaxMode()
        {
            // Two modes, Envelope first and then Normal; a new list replaces any earlier one.
            this.AvailableAverageMinMaxMode = new List<EnumValue>();
            this.AvailableAverageMinMaxMode.Add(new EnumValue { Value = Convert.ToInt32(AverageMinMaxMode.Envelope), EnumStringId = AverageMinMaxModeStr + AverageMinMaxMode.Envelope.ToString() });
            this.AvailableAverageMinMaxMode.Add(new EnumValue { Value = Convert.ToInt32(AverageMinMaxMode.Normal), EnumStringId = AverageMinMaxModeStr + AverageMinMaxMode.Normal.ToString() });
        }

        public override void InitializeValidation()
        {
            // The base runs first, and the three rules below are added to the same
            // ValidationManager afterwards, so the base rules stay in place.
            base.InitializeValidation();

            // IntegrationPeriodInst must lie in 1 to 300; as in the other rules, the bounds also
            // go along as strings.
            this.ValidationManager.SetRuleFor(() => this.IntegrationPeriodInst, new RangeValidator<int>(1, 300), "DirisDeviceIntegrationPeriodInstRangeValidation", new List<string> { 1.ToString(), 300.ToString() });
            // PhaseNeutralVoltageLowestLevel must lie in 0 to 50.
            this.ValidationManager.SetRuleFor(() => this.PhaseNeutralVoltageLowestLevel, new RangeValidator<int>(0, 50), "PhaseToNeutralVoltageLevelRangeValidation", new List<string> { 0.ToString(), 50.ToString() });
            // ProductHistoLoggerPeriod must lie in 10 to 1440.
            this.ValidationManager.SetRuleFor(() => this.ProductHistoLoggerPeriod, new RangeValidator<int>(10, 1440), "ProductHistoLoggerPeriodRangeValidation", new List<string> { 10.ToString(), 1440.ToString() });
        }

        public override string Value
        {
            get
            {
                string returnedValue = string.Empty;
                // ToString with a format provider returns the string unchanged, so Value is always
                // the empty string.
                return returnedValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Retrun the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Ignores both format and provider and returns the empty Value.
            return this.Value;
        }

        #endregion
    }
}
