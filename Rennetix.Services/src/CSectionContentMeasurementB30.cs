/*
 * Holds the measurement settings of one configuration section as serializable properties, together
 * with option lists for the integration period and synchronization source fields. The constructor
 * fills both lists through the two Assign methods. Each of those methods pairs an enum's integer
 * value with a string id made from a fixed prefix and the enum member name. InitializeValidation
 * adds range rules for the instantaneous integration period and the lowest phase-to-neutral
 * voltage level on top of the base rules. Value, DefaultUnit and ToFormattedString all yield an
 * empty string.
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
    public class CSectionContentMeasurementB30 : CCfgSectionContentBase, ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix of each string id in AvailableIntegrationPeriod; the enum member name is
        /// appended, so OneMinute gives "IntegrationPeriod_OneMinute".
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";
        /// <summary>
        /// Prefix of each string id in AvailableSynchroSource; for example InternalRTC gives
        /// "B30SynchroSource_InternalRTC".
        /// </summary>
        protected const string B30SynchroSourceStr = "B30SynchroSource_";

        /// <summary>
        /// Builds both option lists so a new instance already has its choices; the setting
        /// properties themselves keep their type defaults.
        /// </summary>
        public CSectionContentMeasurementB30()
        {
            AssignAvailableMemoryIntegrationPeriod();
            AssignAvailableSynchroSource();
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
        /// type of reference for total distortion
        /// </summary>
        [DataMember]
        public THDType THDType { get; set; }
        /// <summary>
        /// compute method for total distortion
        /// </summary>
        [DataMember]
        public THDMethod THDMethod { get; set; }
        /// <summary>
        /// power factor convention : cosPhi or cosPhi+sign
        /// </summary>
        [DataMember]
        public PowerFactorConvention PowerFactor { get; set; }
        /// <summary>
        /// min 1 , max 63
        /// </summary>
        [DataMember]
        public B30RankNumber RankNumberTHD { get; set; }
        /// <summary>
        /// Phase to neutral voltage level
        /// </summary>
        [DataMember]
        public int PhaseNeutralVoltageLowestLevel { get; set; }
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
        /// Choices for the integration period fields as value/string-id pairs, serialized with the
        /// settings and replaced as a whole by AssignAvailableMemoryIntegrationPeriod.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableIntegrationPeriod { get; set; }

        /// <summary>
        /// Choices for Synchronization as value/string-id pairs, replaced as a whole by
        /// AssignAvailableSynchroSource.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSynchroSource { get; set; }

        #region Assign available enums

        public void AssignAvailableMemoryIntegrationPeriod()
        {
            // A new list is assigned on every call, so repeated calls do not duplicate entries,
            // and any reference held to the previous list keeps its old contents.
            AvailableIntegrationPeriod = new List<EnumValue>();
            // Twelve entries from OneMinute to SixtyMinutes; the order of the Add calls is the
            // order of the list, and each Value is the enum cast to int.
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

        public void AssignAvailableSynchroSource()
        {
            // Replaced rather than cleared on each call, as with the integration period list.
            AvailableSynchroSource = new List<EnumValue>();
            // Four sources in this fixed order; the member name ExternalCOmmunication is used as
            // written, so its string id is "B30SynchroSource_ExternalCOmmunication".
            AvailableSynchroSource.Add(new EnumValue { Value = (int)B30SynchroSource.InternalRTC, EnumStringId = (B30SynchroSourceStr + B30SynchroSource.InternalRTC.ToString()) });
            AvailableSynchroSource.Add(new EnumValue { Value = (int)B30SynchroSource.ExternalInput, EnumStringId = (B30SynchroSourceStr + B30SynchroSource.ExternalInput.ToString()) });
            AvailableSynchroSource.Add(new EnumValue { Value = (int)B30SynchroSource.ExternalCOmmunication, EnumStringId = (B30SynchroSourceStr + B30SynchroSource.ExternalCOmmunication.ToString()) });
            AvailableSynchroSource.Add(new EnumValue { Value = (int)B30SynchroSource.TopSynchroMaster, EnumStringId = (B30SynchroSourceStr + B30SynchroSource.TopSynchroMaster.ToString()) });
        }



        #endregion

        /// <summary>
        /// Call inherited method and implement all madatory field of this model
        /// </summary>
        public override void InitializeValidation()
        {
            // The base rules are set up first, and the two rules below are added to the same
            // ValidationManager.
            base.InitializeValidation();

            // IntegrationPeriodInst is checked against 1 to 300, and the rule also gets a string
            // key and the bounds as the texts "1" and "300".
            ValidationManager.SetRuleFor<int>(() => IntegrationPeriodInst, new RangeValidator<int>(1, 300), "DirisDeviceIntegrationPeriodInstRangeValidation", new List<string>() { 1.ToString(), 300.ToString() });

            // PhaseNeutralVoltageLowestLevel is checked against 0 to 50 with its own key; no other
            // property gets a rule in this method.
            ValidationManager.SetRuleFor<int>(() => PhaseNeutralVoltageLowestLevel, new RangeValidator<int>(0, 50), "PhaseToNeutralVoltageLevelRangeValidation", new List<string>() { 0.ToString(), 50.ToString() });

        }


        /// <summary>
        /// Always an empty string, because calling ToString with a culture on String.Empty returns
        /// it unchanged.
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
        /// No unit applies, so an empty string is returned.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Format and provider are not used; the result is Value, an empty string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }


}
