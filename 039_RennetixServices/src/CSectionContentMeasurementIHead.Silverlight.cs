/*
 * Holds the serializable IHead measurement settings, many typed with the B30 enums, plus an
 * IHeadSpecificSetting and the list of integration periods offered. The constructor fills that
 * list with the same codes and ids as the B30 section. InitializeValidation adds a range rule for
 * IntegrationPeriodInst only.
 */
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Rennetix.Services
{
    [DataContract]
    public partial class CSectionContentMeasurementIHead : CCfgSectionContentBase, Setup.ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix for the string ids, for example IntegrationPeriod_SixtyMinutes.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";

        #region Constructor

        public CSectionContentMeasurementIHead()
            : base()
        {
            // Only the integration period list is built here; Synchronization has no list of
            // choices in this class.
            AssignAvailableMemoryIntegrationPeriod();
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
        public B30RankNumber RankNumberTHD { get; set; }

        [DataMember]
        public IntegrationPeriod IntegrationPeriodLoad { get; set; }

        [DataMember]
        public B30SynchroSource Synchronization { get; set; }

        [DataMember]
        public B30LoadLED LoadForLED { get; set; }

        [DataMember]
        public B30EnergyLED EnergyToLED { get; set; }

        /// <summary>
        /// Serialized with the rest of the settings. This class sets no default for it, so it keeps
        /// its type's default value until assigned.
        /// </summary>
        [DataMember]
        public IHeadSpecificSetting SpecificSetting { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableIntegrationPeriod { get; set; }

        #endregion Properties

        #region Methods

        public override void InitializeValidation()
        {
            // Base rules come first, then the rule below is added.
            base.InitializeValidation();

            // IntegrationPeriodInst is held to 1 to 300. The bounds appear twice, in the validator
            // and as message text, and both must change together.
            ValidationManager.SetRuleFor(() => IntegrationPeriodInst, new RangeValidator<int>(1, 300), "DirisDeviceIntegrationPeriodInstRangeValidation", new List<String>() { (1).ToString(), (300).ToString() });
        }

        public void AssignAvailableMemoryIntegrationPeriod()
        {
            // A fresh list is made on each call, so earlier edits and references to the old list
            // are left behind.
            AvailableIntegrationPeriod = new List<EnumValue>();
            // Codes are not in list order: after 2 and 3 come 11 and 12, then 4. A selected code
            // must therefore be matched by Value, not by position. This table matches the B30 one
            // entry for entry.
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

        #endregion Methods
    }
}
