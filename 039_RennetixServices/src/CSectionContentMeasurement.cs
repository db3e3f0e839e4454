/*
 * Configuration section for measurement averaging that stores the chosen integration periods for
 * maximum-average current and for PQS, plus the lists of periods a user may pick from for each.
 * The constructor fills both choice lists through virtual methods, so a subclass can change the
 * offered periods by overriding them. Each choice pairs the enum's integer with a string id built
 * from a fixed prefix and the enum member name. Its CValue members return empty text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Globalization;
using System.Resources;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurement : CCfgSectionContentBase, ICfgSectionContentMeasurement, ICfgSectionMeasurement
    {
        protected const String IntegrationTopStr = "IntegrationTop_";
        /// <summary>
        /// Prefix of every choice's string id; with TwoSeconds it gives
        /// "IntegrationPeriod_TwoSeconds".
        /// </summary>
        protected const String IntegrationPeriodStr = "IntegrationPeriod_";


        public CSectionContentMeasurement()
        {
            // These are virtual calls made from the constructor, so a subclass override runs
            // before that subclass's own constructor body and must not rely on fields set there.
            AssignAvailableMaxAvgCurrentIntegrationPeriod();
            AssignAvailableMaxAvgPQSIntegrationPeriod();
        }

        public override string Value
        {
            get
            {
                String s = String.Empty;
                // Value is always the empty string, so ToFormattedString ignores its format and
                // provider.
                return s.ToString(CultureInfo.InvariantCulture);
            }
        }
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override void InitializeValidation()
        {
            // Adds no rules of its own; each subclass override calls back here so this base setup
            // still runs.
            base.InitializeValidation();
        }

        #region ICfgSectionContentMeasurement
        
        #region SETUP COMMUNICATION TAB // Integration Period
        /* Integration Period  ( I max integration period )  PQS integration period                                        */
        [DataMember]
        public IntegrationPeriod AvgMaxI { get; set; }                                                                          // I max Average

        /// <summary>
        /// Chosen independently of AvgMaxI; nothing in this class checks that either value appears
        /// in its Available list.
        /// </summary>
        [DataMember]
        public IntegrationPeriod AvgMaxPQS { get; set; }                                                                        // PQS max Average

        #endregion

        #region ICfgSectionContentMeasurement Available Units
        /// <summary>
        /// Replaced by a new list each time the matching Assign method runs.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableMaxAvgCurrentIntegrationPeriod { get; set; }                                           // I max Integration period
        [DataMember]
        public IList<EnumValue> AvailableMaxAvgPQSIntegrationPeriod { get; set; }                                               // PQS max Integration period
        #endregion
        #endregion
        #region Getter

        public virtual void AssignAvailableMaxAvgCurrentIntegrationPeriod()
        {
            // Assigning a fresh list instead of clearing means a caller holding the old list keeps
            // its old contents.
            AvailableMaxAvgCurrentIntegrationPeriod = new List<EnumValue>();

            // Value is the enum's integer and EnumStringId is "IntegrationPeriod_TwoSeconds" for
            // this entry.
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwoSeconds, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString() });          // 0 First Value

            // Entries are added from shortest to longest period, eight in all, and keep that
            // order.
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FiveMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.EightMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TenMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FifteenMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwentyMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.ThirtyMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.SixtyMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }
        public virtual void AssignAvailableMaxAvgPQSIntegrationPeriod()
        {
            // Same eight periods in the same order as the current list, but a separate list
            // instance, so an override can change one without touching the other.
            AvailableMaxAvgPQSIntegrationPeriod = new List<EnumValue>();

            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwoSeconds, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString() });         // 0 First Value

            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FiveMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.EightMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TenMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FifteenMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwentyMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.ThirtyMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.SixtyMinutes, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }
        #endregion
    }
}
