/*
 * Holds one event entry with its name, mode, two operands, severity, logical and combination
 * modes, and analog thresholds; only members tagged DataMember take part in data-contract
 * serialization. Setting Mode rebuilds the two lists of operand choices a caller can offer,
 * picking the logical-state set or the analog-value set for each operand. Those lists and
 * ValidationManager are not data members, so they exist only on the in-memory object. Validation
 * rules exist only after InitializeValidation has run, and that call must come before
 * ValidationManager is used, because nothing else assigns that property.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentEventECI
    {
        /// <summary>
        /// Prefix joined to an EventOperand member name to form each list entry's EnumStringId; for
        /// example EventOperand.LogicalInput1_state yields "EventOperand_LogicalInput1_state".
        /// Renaming an enum member therefore changes its string id too.
        /// </summary>
        public const string EVENT_OPERAND_STR = "EventOperand_";

        /// <summary>
        /// Starts both operand lists on the logical-state set, the same choice UpdateForModeChange
        /// makes for Disable, LogicalState and Combination. The ValidationManager property is not
        /// assigned here and stays null until InitializeValidation runs.
        /// </summary>
        public CSectionContentEventECI()
        {
            ValidationManager validationManager = new ValidationManager();


            // Each call builds a new list, so the two operand lists are separate instances and
            // editing one leaves the other unchanged.
            AvailableOperand1Types = GetOperandAccordingToLogicalState();
            AvailableOperand2Types = GetOperandAccordingToLogicalState();
        }

        /// <summary>
        /// Creates a fresh ValidationManager and registers four rules on it. Calling it again
        /// discards the earlier manager along with any rules added to it in the meantime. Each rule
        /// gets a property accessor lambda, a validator, a rule key and the validator's bounds as
        /// strings; the name rule, for example, passes ["1", "10"].
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            // Name length is checked against bounds 1 and 10.
            ValidationManager.SetRuleFor(() => this.Name, new LengthOfStringValidator(1, 10), "EciEventNameLengthValidation", new List<string>() { 1.ToString(), 10.ToString() });
            // Hysteresis is checked against bounds 0 and 50.
            ValidationManager.SetRuleFor(() => this.AnalogicalValueHyst, new RangeValidator<int>(0, 50), "EciEventAnalogicalValueHystRangeValidation", new List<string>() { 0.ToString(), 50.ToString() });
            // Low and high thresholds share the same bounds, -9999999 and 9999999. Neither rule
            // compares the two values with each other.
            ValidationManager.SetRuleFor(() => this.AnalogicalValueLow, new RangeValidator<int>(-9999999, 9999999), "EciEventAnalogicalValueLowRangeValidation", new List<string>() { (-9999999).ToString(), (9999999).ToString() });
            ValidationManager.SetRuleFor(() => this.AnalogicalValueHigh, new RangeValidator<int>(-9999999, 9999999), "EciEventAnalogicalValueHighRangeValidation", new List<string>() { (-9999999).ToString(), (9999999).ToString() });
        }

        /// <summary>
        /// Not a data member; null until InitializeValidation assigns it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Operand choices for Operand1, replaced by a new list each time Mode is set. It does not
        /// restrict what value Operand1 may hold.
        /// </summary>
        public IList<EnumValue> AvailableOperand1Types { get; set; }

        /// <summary>
        /// Operand choices for Operand2. Every mode handled in UpdateForModeChange leaves it on the
        /// logical-state set; only a mode value outside those cases empties it.
        /// </summary>
        public IList<EnumValue> AvailableOperand2Types { get; set; }


        /// <summary>
        /// Length is limited to 1–10 by the rule added in InitializeValidation, and only once that
        /// method has run.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Backing field for Mode; writing it directly skips the operand-list refresh that the
        /// setter performs.
        /// </summary>
        EventMode mode;
        [DataMember]
        public EventMode Mode
        {
            get
            {
                return mode;
            }
            // Stores the mode first and then rebuilds the lists, so the lists follow the latest
            // value. Assigning the same mode again still replaces both lists with new instances.
            set
            {
                mode = value;
                UpdateForModeChange(value);
            }
        }

        /// <summary>
        /// Maps a mode to the operand choice lists. Disable, LogicalState and Combination give both
        /// operands the logical-state set. AnalogicalValue gives Operand1 the analog set while
        /// Operand2 keeps the logical-state set. For example, setting Mode = AnalogicalValue leaves
        /// 47 entries in AvailableOperand1Types and 25 in AvailableOperand2Types.
        /// </summary>
        void UpdateForModeChange(EventMode value)
        {
            switch (value)
            {
                case EventMode.Disable:
                    AvailableOperand1Types = GetOperandAccordingToLogicalState();
                    AvailableOperand2Types = GetOperandAccordingToLogicalState();
                    break;
                case EventMode.LogicalState:
                    AvailableOperand1Types = GetOperandAccordingToLogicalState();
                    AvailableOperand2Types = GetOperandAccordingToLogicalState();
                    break;
                case EventMode.AnalogicalValue:
                    AvailableOperand1Types = GetOperandAccordingToAnalogicalValue();
                    AvailableOperand2Types = GetOperandAccordingToLogicalState();
                    break;
                case EventMode.Combination:
                    AvailableOperand1Types = GetOperandAccordingToLogicalState();
                    AvailableOperand2Types = GetOperandAccordingToLogicalState();
                    break;
                // Reached by an EventMode value outside the four cases, such as an integer cast to
                // the enum. Both lists become empty, so no operand is offered, not even None.
                default:
                    AvailableOperand1Types = new List<EnumValue>();
                    AvailableOperand2Types = new List<EnumValue>();
                    break;
            }
        }

        /// <summary>
        /// Builds the analog-value operand list in this order: None, then seven entries each of
        /// daily, weekly, monthly, custom, last-complete-top and partial pulse meters, then
        /// relative and absolute values of analog inputs 1 and 2. That gives 47 entries in all, and
        /// the order of the Add calls is the order callers see.
        /// </summary>
        private IList<EnumValue> GetOperandAccordingToAnalogicalValue()
        {
            IList<EnumValue> availableOperand1Types = new List<EnumValue>();
            // Each entry pairs the operand's integer value with its prefixed name, e.g. Value
            // (int)EventOperand.None and EnumStringId "EventOperand_None". None leads both lists
            // so an operand can stay unset.
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.None, EnumStringId = EVENT_OPERAND_STR + EventOperand.None.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter1, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter2, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter2.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter3, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter3.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter4, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter4.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter5, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter5.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter6, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter6.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.DailyPulseMeter7, EnumStringId = EVENT_OPERAND_STR + EventOperand.DailyPulseMeter7.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter1, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter2, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter2.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter3, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter3.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter4, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter4.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter5, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter5.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter6, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter6.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.WeeklyPulseMeter7, EnumStringId = EVENT_OPERAND_STR + EventOperand.WeeklyPulseMeter7.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter1, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter2, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter2.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter3, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter3.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter4, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter4.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter5, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter5.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter6, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter6.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.MonthlyPulseMeter7, EnumStringId = EVENT_OPERAND_STR + EventOperand.MonthlyPulseMeter7.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter1, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter2, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter2.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter3, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter3.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter4, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter4.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter5, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter5.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter6, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter6.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter7, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter7.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter1, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter2, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter2.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter3, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter3.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter4, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter4.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter5, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter5.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter6, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter6.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LastCompleteTopPulseMeter7, EnumStringId = EVENT_OPERAND_STR + EventOperand.LastCompleteTopPulseMeter7.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter1, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter2, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter2.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter3, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter3.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter4, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter4.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter5, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter5.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter6, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter6.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.PartialPulseMeter7, EnumStringId = EVENT_OPERAND_STR + EventOperand.PartialPulseMeter7.ToString() });

            // Analog inputs appear in both relative and absolute form, two inputs each, after all
            // pulse meter groups.
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.RelativeValueAnalogInput1, EnumStringId = EVENT_OPERAND_STR + EventOperand.RelativeValueAnalogInput1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.RelativeValueAnalogInput2, EnumStringId = EVENT_OPERAND_STR + EventOperand.RelativeValueAnalogInput2.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.AbsoluteValueAnalogInput1, EnumStringId = EVENT_OPERAND_STR + EventOperand.AbsoluteValueAnalogInput1.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.AbsoluteValueAnalogInput2, EnumStringId = EVENT_OPERAND_STR + EventOperand.AbsoluteValueAnalogInput2.ToString() });

            return availableOperand1Types;
        }
        /// <summary>
        /// Builds the logical-state operand list: None, logical inputs 1–7, custom event statuses
        /// 1–10, then custom pulse meter statuses 1–7, for 25 entries. The two lists share only
        /// None. The CustomPulseMeterN_status members here are different enum members from the
        /// CustomPulseMeterN values in the analog list.
        /// </summary>
        private IList<EnumValue> GetOperandAccordingToLogicalState()
        {
            IList<EnumValue> availableOperand1Types = new List<EnumValue>();
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.None, EnumStringId = EVENT_OPERAND_STR + EventOperand.None.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput1_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput1_state.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput2_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput2_state.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput3_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput3_state.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput4_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput4_state.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput5_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput5_state.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput6_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput6_state.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.LogicalInput7_state, EnumStringId = EVENT_OPERAND_STR + EventOperand.LogicalInput7_state.ToString() });

            // This group has ten custom events, while every other group in either list has seven.
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent1_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent1_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent2_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent2_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent3_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent3_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent4_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent4_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent5_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent5_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent6_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent6_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent7_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent7_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent8_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent8_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent9_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent9_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomEvent10_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomEvent10_status.ToString() });

            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter1_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter1_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter2_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter2_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter3_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter3_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter4_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter4_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter5_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter5_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter6_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter6_status.ToString() });
            availableOperand1Types.Add(new EnumValue { Value = (int)EventOperand.CustomPulseMeter7_status, EnumStringId = EVENT_OPERAND_STR + EventOperand.CustomPulseMeter7_status.ToString() });
            return availableOperand1Types;
        }

        /// <summary>
        /// Stored as given; nothing here checks it against AvailableOperand1Types or Mode.
        /// </summary>
        [DataMember]
        public EventOperand Operand1 { get; set; }

        /// <summary>
        /// Stored as given, like Operand1, with no check against AvailableOperand2Types.
        /// </summary>
        [DataMember]
        public EventOperand Operand2 { get; set; }

        [DataMember]
        public EventSeverity Severity { get; set; }

        [DataMember]
        public EventLogicalMode LogicalMode { get; set; }

        [DataMember]
        public EventCombinationMode CombinationMode { get; set; }

        [DataMember]
        public EventAnalogicalValueComparisonType AnalogicalValueComparisonType { get; set; }

        /// <summary>
        /// Checked against bounds 0 and 50 once InitializeValidation has registered its rule.
        /// </summary>
        [DataMember]
        public int AnalogicalValueHyst { get; set; }

        /// <summary>
        /// The rules check this threshold only against its fixed bounds. Nothing keeps it at or
        /// below AnalogicalValueHigh.
        /// </summary>
        [DataMember]
        public int AnalogicalValueLow { get; set; }

        /// <summary>
        /// Same bounds as AnalogicalValueLow and likewise not compared with it.
        /// </summary>
        [DataMember]
        public int AnalogicalValueHigh { get; set; }

    }
}
