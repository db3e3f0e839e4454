/*
 * Describes a timer configuration section as a data contract, holding integer timer settings, some
 * paired with a SwitchTimerLimit choice. InitializeValidation creates a new ValidationManager and
 * registers range rules for most of the timers. Each rule carries a message key and the two bounds
 * as text arguments. The two Assign methods build the selectable limit choices for the test
 * on-load and off-load settings as value and string-id pairs, using a shared prefix. Value and
 * ToFormattedString both yield an empty string, and DefaultUnit is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;

using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentTimersATyS : CCfgSectionContentBase, ICfgSectionContentTimers
    {
        #region Constructor
        public CSectionContentTimersATyS()
        {
            ValidationManager _validationManager = new ValidationManager();

        }
        #endregion Constructor

        #region ATyS timers

        /// <summary>
        /// Chooses between the SwitchTimerLimit members Unlimited and Limited. The selectable
        /// entries offered for it are built by AssignAvailableTestOnLoadLimited into
        /// AvailableTestOnLoadLimited.
        /// </summary>
        [DataMember()]
        public SwitchTimerLimit TestOnLoadLimited { get; set; }
        /// <summary>
        /// InitializeValidation checks this against bounds 0 and 1800. Every test and external
        /// on-load and off-load timer in this region shares these bounds.
        /// </summary>
        [DataMember()]
        public int TestOnLoadTimer { get; set; }
        /// <summary>
        /// Its selectable entries are built by AssignAvailableTestOffLoadLimited into
        /// AvailableTestOffLoadLimited.
        /// </summary>
        [DataMember()]
        public SwitchTimerLimit TestOffLoadLimited { get; set; }
        [DataMember()]
        public int TestOffLoadTimer { get; set; }
        [DataMember()]
        public int TestOnLoadEndTimer { get; set; }
        [DataMember()]
        public int ExtOnLoadStartDelayTimer { get; set; }
        /// <summary>
        /// Unlike the two test limits, this class builds no choice list for this limit or for
        /// ExtOffLoadLimit, and registers no rule for either.
        /// </summary>
        [DataMember()]
        public SwitchTimerLimit ExtOnLoadLimit { get; set; }
        [DataMember()]
        public int ExtOnLoadDurationTimer { get; set; }
        [DataMember()]
        public int ExtOnLoadEndTimer { get; set; }
        [DataMember()]
        public int ExtOffLoadStartDelayTimer { get; set; }
        [DataMember()]
        public SwitchTimerLimit ExtOffLoadLimit { get; set; }
        [DataMember()]
        public int ExtOffLoadDurationTimer { get; set; }
        [DataMember()]
        public int ExtOffLoadEndTimer { get; set; }
        /// <summary>
        /// Validated against the narrower bounds 0 and 60, not the 1800 used by the test and
        /// external timers above.
        /// </summary>
        [DataMember()]
        public int LoadSheddingWindowTimer { get; set; }
        /// <summary>
        /// S2CoolDownTimer and S2StartTimeOutTimer are both validated against bounds 0 and 600.
        /// </summary>
        [DataMember()]
        public int S2CoolDownTimer { get; set; }
        [DataMember()]
        public int S2StartTimeOutTimer { get; set; }
        /// <summary>
        /// This is the only timer with a lower bound of 1 rather than 0; its upper bound is 168.
        /// Its rule key reads S2MaxResetTimerBattChargerRangeValidation, so search by that text
        /// rather than by the property name.
        /// </summary>
        [DataMember()]
        public int S2MaxResetTimerCharger { get; set; }
        /// <summary>
        /// Its upper bound of 9999 is the widest among the rules. The rule key also uses the
        /// BattCharger spelling.
        /// </summary>
        [DataMember()]
        public int S2RunTimerCharger { get; set; }
        /// <summary>
        /// Validated against bounds 0 and 20.
        /// </summary>
        [DataMember()]
        public int DeadBandTimer { get; set; }
        /// <summary>
        /// S1FailureTimer and S2FailureTimer share bounds 0 and 60. The return and stability timers
        /// that follow use bounds 0 and 3600.
        /// </summary>
        [DataMember()]
        public int S1FailureTimer { get; set; }
        [DataMember()]
        public int S1ReturnTimer { get; set; }
        [DataMember()]
        public int S2FailureTimer { get; set; }
        [DataMember()]
        public int S2ReturnTimerStabilityMM { get; set; }
        [DataMember()]
        public int S2AvailableTimeStabilityMG { get; set; }
        /// <summary>
        /// LoadSheddingOffTimer, LSB and DynamicReturnTimer are serialized like the other timers,
        /// but InitializeValidation registers no range rule for them here.
        /// </summary>
        [DataMember()]
        public int LoadSheddingOffTimer { get; set; }
        [DataMember()]
        public int LSB { get; set; }
        [DataMember()]
        public int DynamicReturnTimer { get; set; }
        #endregion ATyS timers

        /// <summary>
        /// Builds an empty string and calls the invariant-culture ToString on it. A string's
        /// ToString returns the string itself, so the result is always empty.
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                return (strValue).ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Ignores both format and provider and returns Value, so the formatted text is always
        /// empty as well.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Reports an empty unit string for the section.
        /// </summary>
        public override string DefaultUnit
        {
            get {return "";}
        }

        #region Available

        /// <summary>
        /// Prefix for the string ids of the limit choices. Concatenating an enum member appends its
        /// name, so the prefix plus SwitchTimerLimit.Limited gives SwitchTimerLimit_Limited.
        /// </summary>
        protected const string TimerLimitStr = "SwitchTimerLimit_";

        /// <summary>
        /// Remains null until AssignAvailableTestOnLoadLimited sets it. Once filled, it is
        /// serialized with the rest of the section.
        /// </summary>
        [DataMember()]
        public IList<EnumValue> AvailableTestOnLoadLimited { get; set; }

        /// <summary>
        /// Remains null until AssignAvailableTestOffLoadLimited sets it.
        /// </summary>
        [DataMember()]
        public IList<EnumValue> AvailableTestOffLoadLimited { get; set; }

        /// <summary>
        /// Initialize Validation Rules
        /// </summary>
        public override void InitializeValidation()
        {
            // Assigning a new manager discards every rule registered before this call, so calling
            // this method again rebuilds the rule set from nothing. Derived overrides must
            // therefore call this first and add their own rules afterwards. Each SetRuleFor call
            // binds a property selector to a RangeValidator with lower and upper bounds, a message
            // key, and a list holding the two bounds as strings for the message text.
            ValidationManager = new ValidationManager();
            //Test on load
            ValidationManager.SetRuleFor<int>(() => TestOnLoadTimer,
                new RangeValidator<int>(0, 1800), "TestOnLoadTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });

            //Test off load
            ValidationManager.SetRuleFor<int>(() => TestOffLoadTimer,
                new RangeValidator<int>(0, 1800), "TestOffLoadTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });
            //Test On Load End
            ValidationManager.SetRuleFor<int>(() => TestOnLoadEndTimer,
                new RangeValidator<int>(0, 1800), "TestOnLoadEndTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });

            //ExtStart On Load Delay
            ValidationManager.SetRuleFor<int>(() => ExtOnLoadStartDelayTimer,
                new RangeValidator<int>(0, 1800), "ExtOnLoadStartDealyTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });
            //ExtStart On Load Duration
            ValidationManager.SetRuleFor<int>(() => ExtOnLoadDurationTimer,
                new RangeValidator<int>(0, 1800), "ExtOnLoadDurationTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });
            //ExtStart On Load End
            ValidationManager.SetRuleFor<int>(() => ExtOnLoadEndTimer,
                new RangeValidator<int>(0, 1800), "ExtOnLoadEndTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });

            //Ext Off Load
            ValidationManager.SetRuleFor<int>(() => ExtOffLoadStartDelayTimer,
                new RangeValidator<int>(0, 1800), "ExtOffLoadStartDealyTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });
            // Same bounds, 0 and 1800, as the on-load external timers.
            ValidationManager.SetRuleFor<int>(() => ExtOffLoadDurationTimer,
                new RangeValidator<int>(0, 1800), "ExtOffLoadDurationTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });
            // Last of the 1800-bounded rules.
            ValidationManager.SetRuleFor<int>(() => ExtOffLoadEndTimer,
                new RangeValidator<int>(0, 1800), "ExtOffLoadEndTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (1800).ToString()
                                                            });
            //Load Shedding
            ValidationManager.SetRuleFor<int>(() => LoadSheddingWindowTimer,
                new RangeValidator<int>(0, 60), "LoadSheddingWindowTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (60).ToString()
                                                            });
            
            // The 600-bound pair begins here. The bound strings in each list must be kept in step
            // with the numbers given to the RangeValidator, because they are written separately.
            ValidationManager.SetRuleFor<int>(() => S2CoolDownTimer,  
                new RangeValidator<int>(0, 600), "S2CoolDownTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (600).ToString()
                                                            });

            ValidationManager.SetRuleFor<int>(() => S2StartTimeOutTimer,
                new RangeValidator<int>(0, 600), "S2StartTimeOutTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (600).ToString()
                                                            });

            // With a lower bound of 1, a value of 0 falls outside this rule, whereas 0 lies on the
            // lower bound of every other rule in this method.
            ValidationManager.SetRuleFor<int>(() => S2MaxResetTimerCharger,
                new RangeValidator<int>(1, 168), "S2MaxResetTimerBattChargerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (1).ToString(),
                                                                (168).ToString()
                                                            });

            // Bounds are 0 and 9999.
            ValidationManager.SetRuleFor<int>(() => S2RunTimerCharger,
                new RangeValidator<int>(0, 9999), "S2RunTimerBattChargerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (9999).ToString()
                                                            });

            // Bounds are 0 and 20.
            ValidationManager.SetRuleFor<int>(() => DeadBandTimer,
                new RangeValidator<int>(0, 20), "DeadBandTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (20).ToString()
                                                            });

            // Bounds are 0 and 60, the same as S2FailureTimer below.
            ValidationManager.SetRuleFor<int>(() => S1FailureTimer,
                new RangeValidator<int>(0, 60), "S1FailureTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (60).ToString()
                                                            });

            // Bounds are 0 and 3600, shared with the two S2 stability timers that follow.
            ValidationManager.SetRuleFor<int>(() => S1ReturnTimer,
                new RangeValidator<int>(0, 3600), "S1ReturnTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (3600).ToString()
                                                            });

            ValidationManager.SetRuleFor<int>(() => S2FailureTimer,
                new RangeValidator<int>(0, 60), "S2FailureTimerRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (60).ToString()
                                                            });

            ValidationManager.SetRuleFor<int>(() => S2ReturnTimerStabilityMM,
                new RangeValidator<int>(0, 3600), "S2ReturnTimerStabilityMMRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (3600).ToString()
                                                            });

            // This is the last rule in the method. Derived classes add their rules after this
            // method returns.
            ValidationManager.SetRuleFor<int>(() => S2AvailableTimeStabilityMG,
                new RangeValidator<int>(0, 3600), "S2AvailableTimeStabilityMGRangeValidation",
                                                        new List<string>
                                                            {
                                                                (0).ToString(),
                                                                (3600).ToString()
                                                            });
        }

        /// <summary>
        /// Creates a new list on every call, so repeated calls replace the previous entries rather
        /// than append to them. It pairs value 0 with the id SwitchTimerLimit_Unlimited and value 1
        /// with SwitchTimerLimit_Limited. Both numbers are written literally and are not read from
        /// the enum.
        /// </summary>
        public void AssignAvailableTestOnLoadLimited()
        {
            AvailableTestOnLoadLimited = new List<EnumValue>();

            AvailableTestOnLoadLimited.Add(new EnumValue { Value = 0, EnumStringId = TimerLimitStr + (SwitchTimerLimit.Unlimited) });
            AvailableTestOnLoadLimited.Add(new EnumValue { Value = 1, EnumStringId = TimerLimitStr + (SwitchTimerLimit.Limited) });
       }

        /// <summary>
        /// Builds the same two entries as AssignAvailableTestOnLoadLimited, but in its own list
        /// instance for the off-load setting.
        /// </summary>
        public void AssignAvailableTestOffLoadLimited()
        {
            AvailableTestOffLoadLimited = new List<EnumValue>();

            AvailableTestOffLoadLimited.Add(new EnumValue { Value = 0, EnumStringId = TimerLimitStr + (SwitchTimerLimit.Unlimited) });
            AvailableTestOffLoadLimited.Add(new EnumValue { Value = 1, EnumStringId = TimerLimitStr + (SwitchTimerLimit.Limited) });

            
        }
        
        #endregion Available

    }
}
