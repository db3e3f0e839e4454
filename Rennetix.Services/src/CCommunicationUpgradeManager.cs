/*
 * Holds two serializable configuration records with range checking. CSectionContentTimersATyS
 * carries integer timers and two SwitchTimerLimit choices. Its constructor attaches no range
 * rules, so callers must run InitializeValidation for that. They must also call the two Assign
 * methods to fill the option lists offered for the limit choices. Its Value, DefaultUnit and
 * ToFormattedString all yield an empty string. CAnalogicalInputPointECI is a standalone X/Y pair
 * whose ValidationManager property stays unset until its own InitializeValidation runs, and then
 * only YValue is range-checked.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentTimersATyS : CCfgSectionContentBase, Setup.ICfgSectionContentTimers
    {
        /// <summary>
        /// Prefix joined with a SwitchTimerLimit member name to form each option's EnumStringId;
        /// TimerLimitStr + "Limited" gives "SwitchTimerLimit_Limited".
        /// </summary>
        protected const string TimerLimitStr = "SwitchTimerLimit_";

        public CSectionContentTimersATyS()
        {
            ValidationManager valMgr = new ValidationManager();
        }

        /// <summary>
        /// The values offered for this choice come from AvailableTestOnLoadLimited, which holds
        /// Unlimited and Limited once filled.
        /// </summary>
        [DataMember]
        public SwitchTimerLimit TestOnLoadLimited { get; set; }

        /// <summary>
        /// InitializeValidation registers a 0 to 1800 range rule for this timer; TestOffLoadTimer
        /// and the end, start-delay and duration timers below share that same range.
        /// </summary>
        [DataMember]
        public int TestOnLoadTimer { get; set; }

        [DataMember]
        public SwitchTimerLimit TestOffLoadLimited { get; set; }

        [DataMember]
        public int TestOffLoadTimer { get; set; }

        [DataMember]
        public int TestOnLoadEndTimer { get; set; }

        [DataMember]
        public int ExtOnLoadStartDelayTimer { get; set; }

        /// <summary>
        /// Neither this nor ExtOffLoadLimit has a range rule or an option list built in this class,
        /// unlike the two Test limit choices.
        /// </summary>
        [DataMember]
        public SwitchTimerLimit ExtOnLoadLimit { get; set; }

        [DataMember]
        public int ExtOnLoadDurationTimer { get; set; }

        [DataMember]
        public int ExtOnLoadEndTimer { get; set; }

        [DataMember]
        public int ExtOffLoadStartDelayTimer { get; set; }

        [DataMember]
        public SwitchTimerLimit ExtOffLoadLimit { get; set; }

        [DataMember]
        public int ExtOffLoadDurationTimer { get; set; }

        [DataMember]
        public int ExtOffLoadEndTimer { get; set; }

        /// <summary>
        /// Checked against the range 0 to 60, the same bounds as the S1 and S2 failure timers.
        /// </summary>
        [DataMember]
        public int LoadSheddingWindowTimer { get; set; }

        [DataMember]
        public int S2CoolDownTimer { get; set; }

        [DataMember]
        public int S2StartTimeOutTimer { get; set; }

        /// <summary>
        /// Its range rule runs from 1 to 168, so it is the only timer here whose lower bound is not
        /// 0.
        /// </summary>
        [DataMember]
        public int S2MaxResetTimerCharger { get; set; }

        /// <summary>
        /// Checked against 0 to 9999, the widest range among these timers.
        /// </summary>
        [DataMember]
        public int S2RunTimerCharger { get; set; }

        /// <summary>
        /// Checked against the range 0 to 20.
        /// </summary>
        [DataMember]
        public int DeadBandTimer { get; set; }

        [DataMember]
        public int S1FailureTimer { get; set; }

        /// <summary>
        /// Checked against 0 to 3600, as are S2ReturnTimerStabilityMM and
        /// S2AvailableTimeStabilityMG.
        /// </summary>
        [DataMember]
        public int S1ReturnTimer { get; set; }

        [DataMember]
        public int S2FailureTimer { get; set; }

        [DataMember]
        public int S2ReturnTimerStabilityMM { get; set; }

        [DataMember]
        public int S2AvailableTimeStabilityMG { get; set; }

        /// <summary>
        /// InitializeValidation registers no rule for this property or the two after it, so any int
        /// value passes validation.
        /// </summary>
        [DataMember]
        public int LoadSheddingOffTimer { get; set; }

        [DataMember]
        public int LSB { get; set; }

        [DataMember]
        public int DynamicReturnTimer { get; set; }

        /// <summary>
        /// Builds nothing from the fields: string.Empty.ToString with the invariant culture returns
        /// the same empty string, so Value is always "".
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                return strValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores both format and provider and returns Value, so the result is always an empty
        /// string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// No unit applies to this section, so the unit text is empty.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Stays unfilled by the constructor; AssignAvailableTestOnLoadLimited fills it, or
        /// deserialized data supplies it.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Avaialble Unlimited & Limited, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public IList<EnumValue> AvailableTestOnLoadLimited { get; set; }

        /// <summary>
        /// Filled by AssignAvailableTestOffLoadLimited; the constructor does not build it.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Avaialble Unlimited & Limited, Cfg section to send or receive all Cfg section parameters
        /// </summary>
        public IList<EnumValue> AvailableTestOffLoadLimited { get; set; }

        public override void InitializeValidation()
        {
            // A fresh manager is assigned before any rule is added, so a second call registers its
            // rules on a new manager rather than on the one built earlier.
            ValidationManager = new ValidationManager();
            // Each rule pairs a property selector with a RangeValidator, a message key and the two
            // bounds rendered as strings, here "0" and "1800".
            ValidationManager.SetRuleFor(() => TestOnLoadTimer, new RangeValidator<int>(0, 1800), "TestOnLoadTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => TestOffLoadTimer, new RangeValidator<int>(0, 1800), "TestOffLoadTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => TestOnLoadEndTimer, new RangeValidator<int>(0, 1800), "TestOnLoadEndTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => ExtOnLoadStartDelayTimer, new RangeValidator<int>(0, 1800), "ExtOnLoadStartDealyTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => ExtOnLoadDurationTimer, new RangeValidator<int>(0, 1800), "ExtOnLoadDurationTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => ExtOnLoadEndTimer, new RangeValidator<int>(0, 1800), "ExtOnLoadEndTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => ExtOffLoadStartDelayTimer, new RangeValidator<int>(0, 1800), "ExtOffLoadStartDealyTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => ExtOffLoadDurationTimer, new RangeValidator<int>(0, 1800), "ExtOffLoadDurationTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => ExtOffLoadEndTimer, new RangeValidator<int>(0, 1800), "ExtOffLoadEndTimerRangeValidation", new List<string>
            {
                0.ToString(),
                1800.ToString()
            });

            ValidationManager.SetRuleFor(() => LoadSheddingWindowTimer, new RangeValidator<int>(0, 60), "LoadSheddingWindowTimerRangeValidation", new List<string>
            {
                0.ToString(),
                60.ToString()
            });

            ValidationManager.SetRuleFor(() => S2CoolDownTimer, new RangeValidator<int>(0, 600), "S2CoolDownTimerRangeValidation", new List<string>
            {
                0.ToString(),
                600.ToString()
            });

            ValidationManager.SetRuleFor(() => S2StartTimeOutTimer, new RangeValidator<int>(0, 600), "S2StartTimeOutTimerRangeValidation", new List<string>
            {
                0.ToString(),
                600.ToString()
            });

            // The bound strings follow the validator bounds, so changing a range means editing
            // both the RangeValidator arguments and this list.
            ValidationManager.SetRuleFor(() => S2MaxResetTimerCharger, new RangeValidator<int>(1, 168), "S2MaxResetTimerBattChargerRangeValidation", new List<string>
            {
                1.ToString(),
                168.ToString()
            });

            ValidationManager.SetRuleFor(() => S2RunTimerCharger, new RangeValidator<int>(0, 9999), "S2RunTimerBattChargerRangeValidation", new List<string>
            {
                0.ToString(),
                9999.ToString()
            });

            ValidationManager.SetRuleFor(() => DeadBandTimer, new RangeValidator<int>(0, 20), "DeadBandTimerRangeValidation", new List<string>
            {
                0.ToString(),
                20.ToString()
            });

            ValidationManager.SetRuleFor(() => S1FailureTimer, new RangeValidator<int>(0, 60), "S1FailureTimerRangeValidation", new List<string>
            {
                0.ToString(),
                60.ToString()
            });

            ValidationManager.SetRuleFor(() => S1ReturnTimer, new RangeValidator<int>(0, 3600), "S1ReturnTimerRangeValidation", new List<string>
            {
                0.ToString(),
                3600.ToString()
            });

            ValidationManager.SetRuleFor(() => S2FailureTimer, new RangeValidator<int>(0, 60), "S2FailureTimerRangeValidation", new List<string>
            {
                0.ToString(),
                60.ToString()
            });

            ValidationManager.SetRuleFor(() => S2ReturnTimerStabilityMM, new RangeValidator<int>(0, 3600), "S2ReturnTimerStabilityMMRangeValidation", new List<string>
            {
                0.ToString(),
                3600.ToString()
            });

            ValidationManager.SetRuleFor(() => S2AvailableTimeStabilityMG, new RangeValidator<int>(0, 3600), "S2AvailableTimeStabilityMGRangeValidation", new List<string>
            {
                0.ToString(),
                3600.ToString()
            });
        }

        /// <summary>
        /// Assign all possible enumeration values for TestOnLoadLimited property
        /// </summary>
        public void AssignAvailableTestOnLoadLimited()
        {
            // A new list replaces any earlier one, so repeated calls leave exactly two entries
            // rather than duplicates.
            AvailableTestOnLoadLimited = new List<EnumValue>();

            // Value stores the enum's integer and EnumStringId its prefixed name, giving
            // "SwitchTimerLimit_Unlimited" for this first entry.
            AvailableTestOnLoadLimited.Add(new EnumValue()
                {Value = ((int) SwitchTimerLimit.Unlimited), EnumStringId = TimerLimitStr + SwitchTimerLimit.Unlimited.ToString()});
            AvailableTestOnLoadLimited.Add(new EnumValue()
                { Value = ((int)SwitchTimerLimit.Limited), EnumStringId =TimerLimitStr + SwitchTimerLimit.Limited.ToString() });
        }

        /// <summary>
        /// Assign all possible enumeration values for TestOffLoadLimited property
        /// </summary>
        public void AssignAvailableTestOffLoadLimited()
        {
            // Same two entries in the same order as the on-load list, but built as a separate list
            // object, so editing one does not change the other.
            AvailableTestOffLoadLimited = new List<EnumValue>();

            AvailableTestOffLoadLimited.Add(new EnumValue()
                { Value = ((int)SwitchTimerLimit.Unlimited), EnumStringId = TimerLimitStr + SwitchTimerLimit.Unlimited.ToString() });
            AvailableTestOffLoadLimited.Add(new EnumValue()
                { Value = ((int)SwitchTimerLimit.Limited), EnumStringId = TimerLimitStr + SwitchTimerLimit.Limited.ToString() });
        }
    }

    /// <summary>
    /// Not derived from CCfgSectionContentBase, so it declares its own ValidationManager property
    /// and InitializeValidation.
    /// </summary>
    [DataContract]
    public class CAnalogicalInputPointECI
    {
        public CAnalogicalInputPointECI()
        {
            ValidationManager valMgr = new ValidationManager();
        }

        /// <summary>
        /// Has no DataMember attribute, so under the DataContract only XValue and YValue are
        /// serialized and the manager is never sent.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        public void InitializeValidation()
        {
            // Each call replaces the manager, then registers the single rule for YValue.
            ValidationManager = new ValidationManager();
            // YValue must lie between -9999999 and 9999999. XValue gets no rule.
            ValidationManager.SetRuleFor(() => YValue, new RangeValidator<int>(-9999999, 9999999), "EciAnaLogicalInputYValue", new List<string>
            {
                (-9999999).ToString(),
                9999999.ToString()
            });
        }

        [DataMember]
        public int XValue { get; set; }

        [DataMember]
        public int YValue { get; set; }
    }
}
