/*
 * Holds the serializable Countis measurement setting SynchronizationPeriodP10 together with the
 * list of periods offered for it. The constructor fills that list through a virtual method that
 * subclasses may override.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public partial class CSectionContentMeasurementCountis : CCfgSectionContentBase, Setup.ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix for the string ids below, for example IntegrationPeriod_FiveMinutes.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";

        #region Constructor

        public CSectionContentMeasurementCountis()
            : base()
        {
            // This virtual call runs from the constructor. An override in a derived class
            // therefore executes before that class's constructor body and must not rely on state
            // set there.
            AssignAvailableMemorySynchronizationPeriod();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The selected period; the choices offered for it are the entries of
        /// AvailableSynchronizationPeriodP10.
        /// </summary>
        [DataMember]
        public IntegrationPeriod SynchronizationPeriodP10 { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableSynchronizationPeriodP10 { get; set; }

        #endregion Properties

        #region Methods

        public virtual void AssignAvailableMemorySynchronizationPeriod()
        {
            // Each call replaces the list. The codes ascend from 2 to 10 in list order, so the
            // entry at index i holds code i + 2 (index 3 gives 5, EightMinutes).
            AvailableSynchronizationPeriodP10 = new List<EnumValue>();
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 2, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.OneMinute.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 3, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue() { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }


        #endregion Methods
    }
}
