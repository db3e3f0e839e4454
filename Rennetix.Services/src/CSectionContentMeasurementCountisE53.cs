/*
 * Serializable measurement section content that holds a PQS averaging period (AvgMaxPQS) and the
 * list of period choices offered for it, which the constructor fills. It has the same shape as
 * CSectionContentMeasurementCountis but a different option set. Its Value, DefaultUnit and
 * formatted text are all empty strings.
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
    public class CSectionContentMeasurementCountisE53 : CCfgSectionContentBase, ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix joined to an IntegrationPeriod name to form each EnumStringId, such as
        /// IntegrationPeriod_TwoSeconds.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";


        public CSectionContentMeasurementCountisE53()
        {
            AssignAvailableMaxAvgPQSIntegrationPeriod();
        }

        [DataMember]
        public IntegrationPeriod AvgMaxPQS { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableMaxAvgPQSIntegrationPeriod { get; set; }

        
        /// <summary>
        /// The method is not virtual, so the constructor always builds this exact list. It holds
        /// two seconds as value 0 and then five to sixty minutes as values 4 to 10, so values 1 to
        /// 3 are absent.
        /// </summary>
        public void AssignAvailableMaxAvgPQSIntegrationPeriod()
        {
            AvailableMaxAvgPQSIntegrationPeriod = new List<EnumValue>
            {
                new EnumValue{ Value = 0, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString()},
                new EnumValue{ Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()},
                new EnumValue{ Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString()},
                new EnumValue{ Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()},
                new EnumValue{ Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()},
                new EnumValue{ Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()},
                new EnumValue{ Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()},
                new EnumValue{ Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()}
            };
        }

        public override string Value
        {
            get
            {
                // The culture argument changes nothing because the string is empty.
                var theValue = string.Empty;
                return theValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The format and provider arguments are not used.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
