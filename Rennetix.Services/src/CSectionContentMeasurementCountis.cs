/*
 * Serializable measurement section content that holds one synchronization period and the list of
 * period choices offered for it. The constructor fills that list through a virtual method, so a
 * subclass override runs before the subclass constructor body does. The text members carry no
 * measurement: Value and DefaultUnit are empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurementCountis : CCfgSectionContentBase, ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix joined to an IntegrationPeriod name to form each choice's EnumStringId; for
        /// example, with OneMinute it gives IntegrationPeriod_OneMinute.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";


        public CSectionContentMeasurementCountis()
        {
            AssignAvailableMemorySynchronizationPeriod();
        }

        [DataMember]
        public IntegrationPeriod SynchronizationPeriodP10 { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableSynchronizationPeriodP10 { get; set; }

    
        /// <summary>
        /// Each call replaces the list rather than appending to it. The numeric values run 2 to 10
        /// and pair in order with one minute through sixty minutes. They are written out by hand
        /// rather than cast from the enum, so reordering the enum does not change them.
        /// </summary>
        public virtual void AssignAvailableMemorySynchronizationPeriod()
        {
            AvailableSynchronizationPeriodP10 = new List<EnumValue>
            {
                new EnumValue{ Value = 2, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.OneMinute.ToString()},
                new EnumValue{ Value = 3, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoMinutes.ToString()},
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()},
                new EnumValue{ Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()},
                    
            };
        }

        public override string Value
        {
            get
            {
                // ToString on a string returns that same string, so the invariant culture has no
                // effect and the result is always empty.
                var theValue = string.Empty;
                return theValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The format and provider are ignored, so formatted output is the same empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
