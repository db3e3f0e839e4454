/*
 * Holds the serializable Countis E53 setting AvgMaxPQS and the list of integration periods offered
 * for it. The constructor builds that list, so it is present on any newly created instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public partial class CSectionContentMeasurementCountisE53 : CCfgSectionContentBase, Setup.ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix joined with an IntegrationPeriod member name, for example
        /// IntegrationPeriod_TwoSeconds.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";

        #region Constructor

        public CSectionContentMeasurementCountisE53()
            : base()
        {
            // Not virtual, unlike the Countis counterpart, so a derived class cannot swap this
            // list through an override.
            AssignAvailableMaxAvgPQSIntegrationPeriod();
        }

        #endregion Constructor

        #region Properties

        [DataMember]
        public IntegrationPeriod AvgMaxPQS { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableMaxAvgPQSIntegrationPeriod { get; set; }

        #endregion Properties

        #region Methods

        public void AssignAvailableMaxAvgPQSIntegrationPeriod()
        {
            // Each call swaps in a new list, dropping earlier edits.
            AvailableMaxAvgPQSIntegrationPeriod = new List<EnumValue>();
            // Codes jump from 0 to 4, and 1 to 3 do not appear. For i of 1 or more, the entry at
            // index i carries code i + 3 (index 1 gives 4, FiveMinutes).
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 0, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }

        #endregion Methods
    }
}
