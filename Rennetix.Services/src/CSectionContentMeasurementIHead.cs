/*
 * Holds measurement settings of one configuration section as serializable properties, including a
 * nested SpecificSetting object and the list of integration period choices. The constructor fills
 * that list through AssignAvailableMemoryIntegrationPeriod. Each entry pairs an enum value with a
 * string id made from a prefix and the member name. InitializeValidation adds a range rule for the
 * instantaneous integration period to the base rules. Value, DefaultUnit and ToFormattedString
 * yield an empty string.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{

    [DataContract]
    public class CSectionContentMeasurementIHead : CCfgSectionContentBase, ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix for the string ids; FiveMinutes becomes "IntegrationPeriod_FiveMinutes".
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";

        /// <summary>
        /// Only the integration period list is built here, and SpecificSetting is not created; the
        /// other settings keep their type defaults.
        /// </summary>
        public CSectionContentMeasurementIHead()
        {
            AssignAvailableMemoryIntegrationPeriod();

        }


        /// <summary>
        /// Memory integration period instantaneous values (xx minutes)
        /// Used by 1sec recording
        /// </summary>
        [DataMember]
        public int IntegrationPeriodInst { get; set; }
        /// <summary>
        /// Memory integration period average values (xx minutes)
        /// Used by 10min,1h,6h recording
        /// </summary>
        [DataMember]
        public IntegrationPeriod IntegrationPeriodAvg { get; set; }
        [DataMember]
        public B30ComputeMethodPower CalculationMethodPower { get; set; }
        /// <summary>
        /// min 1 , max 63
        /// </summary>
        [DataMember]
        public B30RankNumber RankNumberTHD { get; set; }
        /// <summary>
        /// Window for compuation average of load level
        /// </summary>
        [DataMember]
        public IntegrationPeriod IntegrationPeriodLoad { get; set; }
        /// <summary>
        /// Source of time synchronisation
        /// </summary>
        [DataMember]
        public B30SynchroSource Synchronization { get; set; }
        /// <summary>
        /// LED load level selection
        /// </summary>
        [DataMember]
        public B30LoadLED LoadForLED { get; set; }
        /// <summary>
        /// LED scrolling energy value selection
        /// </summary>
        [DataMember]
        public B30EnergyLED EnergyToLED { get; set; }
        /// <summary>
        /// Nested settings object serialized as part of this section; this class never assigns it,
        /// so it holds whatever a caller or the serializer sets.
        /// </summary>
        [DataMember]
        public Services.IHeadSpecificSetting SpecificSetting { get; set; }


        /// <summary>
        /// Value/string-id pairs for the integration period fields, rebuilt as a new list by each
        /// call to AssignAvailableMemoryIntegrationPeriod.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableIntegrationPeriod { get; set; }



        #region Assign available enums

        /// <summary>
        /// Call inherited method and implement all madatory field of this model
        /// </summary>
        public override void InitializeValidation()
        {
            // The base rules come first, and this override adds one rule to them.
            base.InitializeValidation();

            // IntegrationPeriodInst is checked against 1 to 300, with the bounds also passed as
            // the strings "1" and "300"; no other property here gets a rule.
            ValidationManager.SetRuleFor<int>(() => IntegrationPeriodInst, new RangeValidator<int>(1, 300), "DirisDeviceIntegrationPeriodInstRangeValidation", new List<string>() { 1.ToString(), 300.ToString() });
        }
        #endregion

        public void AssignAvailableMemoryIntegrationPeriod()
        {
            // A fresh list is made per call, so calling again yields the same twelve entries
            // rather than duplicates.
            AvailableIntegrationPeriod = new List<EnumValue>();
            // Entries run from OneMinute to SixtyMinutes in the order they are added; Value is the
            // enum's integer and EnumStringId is the prefix plus the name.
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.OneMinute, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.OneMinute.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwoMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.TwoMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.ThreeMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.ThreeMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FourMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.FourMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FiveMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.SixMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.SixMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TenMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwelveMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.TwelveMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.FifteenMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.TwentyMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.ThirtyMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString()) });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = (int)IntegrationPeriod.SixtyMinutes, EnumStringId = (IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString()) });

        }



        /// <summary>
        /// Returns an empty string, since ToString with a culture leaves String.Empty unchanged.
        /// </summary>
        public override string Value
        {
            get
            {
                string result = String.Empty;
                return result.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// No unit applies, so the result is empty.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }


}
