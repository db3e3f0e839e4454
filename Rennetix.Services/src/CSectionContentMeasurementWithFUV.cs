/*
 * Extends measurement section content with averaging periods for F and UV, a synchronization top
 * and a synchronization period, and gives each its own list of selectable choices. The constructor
 * builds the four new lists through virtual methods after the base constructor has run. The class
 * also overrides the base builders for the current and PQS choice lists. Each list entry pairs a
 * numeric Value with a string id made from a prefix and an enum name, and a subclass can override
 * any builder to change the choices.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurementWithFUV : CSectionContentMeasurement
    {
       

        /// <summary>
        /// The order of these four calls does not matter, because each one writes only its own
        /// list. Because the methods are virtual, a derived override runs here before that derived
        /// class's constructor body. Such an override must therefore not rely on state that the
        /// derived constructor sets.
        /// </summary>
        public CSectionContentMeasurementWithFUV()
        {
            AssignAvailableMaxAvgFIntegrationPeriod();
            AssignAvailableMaxAvgUVIntegrationPeriod();
            AssignAvailableMemorySynchronizationPeriod();
            AssignAvailableSynchronizationTop();
        }

        /// <summary>
        /// The selected averaging period for F; the values offered for it are in
        /// AvailableMaxAvgFIntegrationPeriods.
        /// </summary>
        [DataMember]
        public IntegrationPeriod AvgMaxF { get; set; }

        /// <summary>
        /// The selected averaging period for UV, chosen from AvailableMaxAvgUVIntegrationPeriods.
        /// </summary>
        [DataMember]
        public IntegrationPeriod AvgMaxUV { get; set; }

        /// <summary>
        /// The selected synchronization source, chosen from AvailableSynchronizationTops, where
        /// Internal is 0 and External is 1.
        /// </summary>
        [DataMember]
        public IntegrationTop MeanPowerSynchronizationSignal { get; set; }

        /// <summary>
        /// The selected memory synchronization period. Its choices here run from five to thirty
        /// minutes, which is narrower than the set CSectionContentMeasurementCountis offers for a
        /// property of the same name.
        /// </summary>
        [DataMember]
        public IntegrationPeriod SynchronizationPeriodP10 { get; set; }


        /// <summary>
        /// The choice lists are data members too, so they are serialized together with the selected
        /// values.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableMaxAvgFIntegrationPeriods { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableMaxAvgUVIntegrationPeriods { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableSynchronizationTops { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableSynchronizationPeriodP10 { get; set; }


        /// <summary>
        /// The current choices are two and ten seconds as values 0 and 1, then five to sixty
        /// minutes as values 4 to 10; values 2 and 3 are absent.
        /// </summary>
        public override void AssignAvailableMaxAvgCurrentIntegrationPeriod()
        {
            AvailableMaxAvgCurrentIntegrationPeriod = new List<EnumValue>
            {
                new EnumValue{ Value = 0, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString()},
                new EnumValue{ Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString()},
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()},
                new EnumValue{ Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()}
            };
        }

        /// <summary>
        /// The PQS choices start at ten seconds as value 1, leaving out the two-second option
        /// offered for current, and then run from five to sixty minutes as values 4 to 10.
        /// </summary>
        public override void AssignAvailableMaxAvgPQSIntegrationPeriod()
        {
            AvailableMaxAvgPQSIntegrationPeriod = new List<EnumValue>
            {
                new EnumValue{ Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString()},
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()},
                new EnumValue{ Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()}
            };
        }

        /// <summary>
        /// The F and UV builders produce identical lists: ten seconds as value 1, then five to
        /// sixty minutes as values 4 to 10. Each call replaces the list rather than appending to
        /// it.
        /// </summary>
        public virtual void AssignAvailableMaxAvgFIntegrationPeriod()
        {
            AvailableMaxAvgFIntegrationPeriods = new List<EnumValue>
            {
                new EnumValue{ Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString()},
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()},
                new EnumValue{ Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()}
            };
        }

        /// <summary>
        /// Kept separate from the F builder so that a subclass can change the UV choices without
        /// touching F.
        /// </summary>
        public virtual void AssignAvailableMaxAvgUVIntegrationPeriod()
        {
            AvailableMaxAvgUVIntegrationPeriods = new List<EnumValue>
            {
                new EnumValue{ Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString()},
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()},
                new EnumValue{ Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()}
            };
        }

        /// <summary>
        /// Two entries, Internal as 0 and External as 1, each named with the IntegrationTopStr
        /// prefix.
        /// </summary>
        public virtual void AssignAvailableSynchronizationTop()
        {
            AvailableSynchronizationTops = new List<EnumValue>
            {
                new EnumValue { Value = 0, EnumStringId = IntegrationTopStr + IntegrationTop.Internal.ToString()},
                new EnumValue{ Value = 1, EnumStringId = IntegrationTopStr + IntegrationTop.External.ToString()}
            };
        }

        /// <summary>
        /// Six entries with values 4 to 9, covering five to thirty minutes; sixty minutes (value
        /// 10) is not offered here.
        /// </summary>
        public virtual void AssignAvailableMemorySynchronizationPeriod()
        {
            AvailableSynchronizationPeriodP10 = new List<EnumValue>
            {
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()}
            };
        }
    }
}
