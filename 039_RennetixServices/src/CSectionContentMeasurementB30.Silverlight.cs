/*
 * Holds the serializable B30 measurement settings and the lists of choices offered for two of
 * them. The constructor fills AvailableIntegrationPeriod and AvailableSynchroSource. Each entry
 * pairs a numeric code with a string id built from a prefix and an enum member name.
 * InitializeValidation keeps the base rules and adds range rules for the instantaneous integration
 * period and for the lowest phase-neutral voltage level.
 */
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public partial class CSectionContentMeasurementB30 : CCfgSectionContentBase, Setup.ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix for the string ids in AvailableIntegrationPeriod; joined with an
        /// IntegrationPeriod member name it gives, for example, IntegrationPeriod_OneMinute.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";
        /// <summary>
        /// Prefix for the string ids in AvailableSynchroSource, giving for example
        /// B30SynchroSource_InternalRTC.
        /// </summary>
        protected const string B30SynchroSourceStr = "B30SynchroSource_";
        #region Constructor

        public CSectionContentMeasurementB30()
            : base()
        {
            // Both lists are filled here, so a newly built instance never has them null.
            // DataContractSerializer does not run this constructor, so a deserialized instance
            // carries whatever lists were serialized.
            AssignAvailableMemoryIntegrationPeriod();
            AssignAvailableSynchroSource();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the integration period inst.
        /// </summary>
        /// <value>The integration period inst.</value>
        [DataMember]
        public int IntegrationPeriodInst
        {
            get;
            set;
        }

        [DataMember]
        public IntegrationPeriod IntegrationPeriodAvg { get; set; }

        [DataMember]
        public B30ComputeMethodPower CalculationMethodPower { get; set; }

        [DataMember]
        public THDType THDType { get; set; }

        [DataMember]
        public THDMethod THDMethod { get; set; }

        [DataMember]
        public B30RankNumber RankNumberTHD { get; set; }

        [DataMember]
        public int PhaseNeutralVoltageLowestLevel { get; set; }

        [DataMember]
        public IntegrationPeriod IntegrationPeriodLoad { get; set; }

        [DataMember]
        public B30SynchroSource Synchronization { get; set; }

        [DataMember]
        public B30LoadLED LoadForLED { get; set; }

        [DataMember]
        public B30EnergyLED EnergyToLED { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableIntegrationPeriod { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableSynchroSource { get; set; }

        #endregion Properties

        #region Methods

        public void AssignAvailableMemoryIntegrationPeriod()
        {
            // Each call replaces the list with a new one, so edits to the old list are dropped and
            // any caller still holding it keeps the old contents.
            AvailableIntegrationPeriod = new List<EnumValue>();
            // The list keeps the order written here, but the Value codes are not ascending (2, 3,
            // 11, 12, 4, 13, ...), so an entry's index must not be taken as its code.
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 2, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.OneMinute.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 3, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 11, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThreeMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 12, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FourMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 13, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 14, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwelveMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue() { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }

        public void AssignAvailableSynchroSource()
        {
            // Replaced on each call like AvailableIntegrationPeriod; here the codes run 0 to 3 in
            // list order, so index and code coincide.
            AvailableSynchroSource = new List<EnumValue>();
            AvailableSynchroSource.Add(new EnumValue() { Value = 0, EnumStringId = B30SynchroSourceStr + B30SynchroSource.InternalRTC.ToString() });
            AvailableSynchroSource.Add(new EnumValue() { Value = 1, EnumStringId = B30SynchroSourceStr + B30SynchroSource.ExternalInput.ToString() });
            AvailableSynchroSource.Add(new EnumValue() { Value = 2, EnumStringId = B30SynchroSourceStr + B30SynchroSource.ExternalCOmmunication.ToString() });
            AvailableSynchroSource.Add(new EnumValue() { Value = 3, EnumStringId = B30SynchroSourceStr + B30SynchroSource.TopSynchroMaster.ToString() });
        }

        public override void InitializeValidation()
        {
            // Base rules are set first, and the two rules below are added to them.
            base.InitializeValidation();

            // IntegrationPeriodInst is held to the range 1 to 300. The bounds are also passed as
            // text next to the message key, so changing the range means changing both the
            // validator and the list.
            ValidationManager.SetRuleFor(() => IntegrationPeriodInst, new RangeValidator<int>(1, 300), "DirisDeviceIntegrationPeriodInstRangeValidation", new List<String>() { (1).ToString(), (300).ToString() });

            // Same pattern for PhaseNeutralVoltageLowestLevel with the range 0 to 50; no other
            // property of this class gets a rule here.
            ValidationManager.SetRuleFor(() => PhaseNeutralVoltageLowestLevel, new RangeValidator<int>(0, 50), "PhaseToNeutralVoltageLevelRangeValidation", new List<String>() { (0).ToString(), (50).ToString() });
        }

        #endregion Methods
    }
}
