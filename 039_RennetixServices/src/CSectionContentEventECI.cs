/*
 * Holds the configuration of one event as a data contract: its name, mode, two operands, severity,
 * logical and combination modes, and the analog comparison settings. The Mode setter rebuilds both
 * operand choice lists. Analog mode offers pulse-meter and analog-input operands for operand 1.
 * The other named modes offer logical input states, custom event statuses and custom pulse-meter
 * statuses. Validation rules exist only after InitializeValidation is called, and they check the
 * name length, hysteresis and thresholds. The choice lists and the validation manager are not data
 * members, so they are never serialized; Mode is assigned through its setter, so the lists are
 * rebuilt whenever Mode is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Only the properties marked DataMember form the contract, so ValidationManager,
    /// AvailableOperand1Types, AvailableOperand2Types and the EVENT_OPERAND_STR constant never
    /// travel with a serialized event.
    /// </summary>
    [DataContract]
    public class CSectionContentEventECI
    {
        /// <summary>
        /// Backing field for Mode, so that the property can run UpdateForModeChange as a side
        /// effect while still storing the value.
        /// </summary>
        private EventMode mode;

        #region Constructors

        /// <summary>
        /// The mode field starts at its default without passing through the setter, so both lists
        /// are filled here directly. Each call builds a separate list, so the two properties never
        /// share an instance.
        /// </summary>
        public CSectionContentEventECI()
        {
            AvailableOperand1Types = GetOperandAccordingToLogicalState();
            AvailableOperand2Types = GetOperandAccordingToLogicalState();
        }


        #endregion
       
        #region Public Method

        /// <summary>
        /// Each call creates a new manager, discarding any rules set before. Call it before relying
        /// on ValidationManager, which stays null until then. The trailing strings are a message
        /// key followed by the bounds as text, so change them together with the numeric limits.
        /// </summary>
        public void InitializeValidation()
        {
           
            ValidationManager = new ValidationManager();
           
            // The lambda names the Name property for the manager rather than passing its current
            // value. A five-character name such as "Alarm" is within 1 to 10 characters; an empty
            // name is below the limit.
            ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 10), "EciEventNameLengthValidation","1","10");
            
            // Hysteresis has a much narrower range than the two thresholds, which share the range
            // plus or minus 9999999.
            ValidationManager.SetRuleFor(() => AnalogicalValueHyst, new RangeValidator<int>(0, 50), "EciEventAnalogicalValueHystRangeValidation","0","50");

            // The low and high thresholds are checked separately. No rule here requires the low
            // threshold to be below the high one.
            ValidationManager.SetRuleFor(() => AnalogicalValueLow, new RangeValidator<int>(-9999999, 9999999), "EciEventAnalogicalValueLowRangeValidation","-9999999","9999999");
            
            ValidationManager.SetRuleFor(() => AnalogicalValueHigh, new RangeValidator<int>(-9999999, 9999999), "EciEventAnalogicalValueHighRangeValidation","-9999999","9999999");
        }

        #endregion

        #region Public Properties
       
        /// <summary>
        /// This stays null until InitializeValidation runs; the constructor does not create it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Operand 1 choices as value and string-id pairs. The whole list is replaced on every Mode
        /// assignment rather than edited in place, so a consumer holding the old reference must
        /// read the property again.
        /// </summary>
        public IList<EnumValue> AvailableOperand1Types { get; set; }

        /// <summary>
        /// Operand 2 choices. Every named mode, including AnalogicalValue, fills this with the
        /// logical-state set.
        /// </summary>
        public IList<EnumValue> AvailableOperand2Types { get; set; }
        #endregion

        #region DATA_CONTRACT

        /// <summary>
        /// Concatenating an enum with a string uses the enum member's name, so EventOperand.None
        /// produces the string id "EventOperand_None". Every entry in both lists is built this way.
        /// </summary>
        public const string EVENT_OPERAND_STR = "EventOperand_";
        
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Every assignment rebuilds both lists, even when the value does not change. Operand1 and
        /// Operand2 are not reset, so an operand chosen under an earlier mode may be absent from
        /// the new lists.
        /// </summary>
        [DataMember]
        public EventMode Mode 
        {
            get   { return mode; }
            set { mode = value; UpdateForModeChange(value); }
        }

        /// <summary>
        /// AnalogicalValue is the only case whose operand 1 list differs. Disable, LogicalState and
        /// Combination all give both operands the same logical-state set.
        /// </summary>
        private void UpdateForModeChange(EventMode value)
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
                // Reached only by an EventMode value outside the named members, such as an integer
                // cast into the enum. Both lists then come out empty, without even the None entry.
                default:
                    AvailableOperand1Types = new List<EnumValue>();
                    AvailableOperand2Types = new List<EnumValue>();
                    break;
            }
        }

        /// <summary>
        /// Builds, in display order, None, then seven operands each for daily, weekly, monthly,
        /// custom, last-complete-top and partial pulse meters, then four analog-input operands.
        /// That makes 1 + 6×7 + 4 = 47 entries. A new list is returned on each call.
        /// </summary>
        private IList<EnumValue> GetOperandAccordingToAnalogicalValue()
        {
            IList<EnumValue> operand = new List<EnumValue>();
            // None comes first in both lists, so "no operand" is always the first choice offered.
            operand.Add(new EnumValue{Value= (int) EventOperand.None,EnumStringId=EVENT_OPERAND_STR+EventOperand.None}); 
            #region PULSEMETER
            #region EPULSE_METER_TYPE_DAILY
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter1,EnumStringId= EVENT_OPERAND_STR+EventOperand.DailyPulseMeter1}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter2,EnumStringId= EVENT_OPERAND_STR+EventOperand.DailyPulseMeter2});
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter3,EnumStringId=EVENT_OPERAND_STR+EventOperand.DailyPulseMeter3}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter4,EnumStringId=EVENT_OPERAND_STR+EventOperand.DailyPulseMeter4}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter5,EnumStringId=EVENT_OPERAND_STR+EventOperand.DailyPulseMeter5}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter6,EnumStringId=EVENT_OPERAND_STR+EventOperand.DailyPulseMeter6}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.DailyPulseMeter7,EnumStringId=EVENT_OPERAND_STR+EventOperand.DailyPulseMeter7}); 
            #endregion

            #region EPULSE_METER_TYPE_WEEKLY
            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter1,EnumStringId= EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter1});

            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter2,EnumStringId=EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter2});
    
            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter3,EnumStringId=EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter3}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter4,EnumStringId=EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter4}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter5,EnumStringId=EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter5}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter6,EnumStringId=EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter6}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.WeeklyPulseMeter7,EnumStringId=EVENT_OPERAND_STR+EventOperand.WeeklyPulseMeter7}); 
            #endregion

            #region EPULSE_METER_TYPE_MONTHLY
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter1,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter1});
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter2,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter2}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter3,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter3}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter4,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter4}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter5,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter5}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter6,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter6}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.MonthlyPulseMeter7,EnumStringId= EVENT_OPERAND_STR+EventOperand.MonthlyPulseMeter7}); 
            #endregion

            #region EPULSE_METER_TYPE_CUSTOM
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter1,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter1});

           operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter2,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter2});
                        operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter3,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter3});
                        operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter4,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter4});
                        operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter5,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter5});
                        operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter6,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter6});
                        operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter7,EnumStringId=EVENT_OPERAND_STR+EventOperand.CustomPulseMeter7});
                       #endregion

            #region EPULSE_METER_TYPE_LAST_COMPLET_TOP
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter1,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter1});
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter2,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter2});
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter3,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter3});
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter4,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter4});
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter5,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter5});
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter6,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter6});
                       operand.Add(new EnumValue{Value= (int) EventOperand.LastCompleteTopPulseMeter7,EnumStringId=EVENT_OPERAND_STR+EventOperand.LastCompleteTopPulseMeter7});
                       #endregion

            #region EPULSE_METER_TYPE_PARTIAL
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter1,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter1});
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter2,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter2});
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter3,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter3});
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter4,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter4});
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter5,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter5});
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter6,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter6});
                       operand.Add(new EnumValue{Value= (int) EventOperand.PartialPulseMeter7,EnumStringId=EVENT_OPERAND_STR+EventOperand.PartialPulseMeter7});
                       #endregion
            #endregion  PULSEMETER 

            #region ANALOGUE_INPUT
            // There are two analog inputs, each offered as a relative value and as an absolute
            // value, which adds four entries.
            operand.Add(new EnumValue{Value= (int) EventOperand.RelativeValueAnalogInput1,EnumStringId= EVENT_OPERAND_STR+EventOperand.RelativeValueAnalogInput1}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.RelativeValueAnalogInput2,EnumStringId= EVENT_OPERAND_STR+EventOperand.RelativeValueAnalogInput2}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.AbsoluteValueAnalogInput1,EnumStringId= EVENT_OPERAND_STR+EventOperand.AbsoluteValueAnalogInput1}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.AbsoluteValueAnalogInput2,EnumStringId= EVENT_OPERAND_STR+EventOperand.AbsoluteValueAnalogInput2}); 
            #endregion
            // The list is returned as a fresh instance, so callers may change it without touching
            // another event's list.
            return operand;  
        }

        /// <summary>
        /// Builds None, the seven logical input states, ten custom event statuses and seven custom
        /// pulse-meter statuses: 1 + 7 + 10 + 7 = 25 entries. The constructor and every named mode
        /// except AnalogicalValue use this list for operand 1, and every named mode uses it for
        /// operand 2.
        /// </summary>
        private IList<EnumValue> GetOperandAccordingToLogicalState()
        {
            IList<EnumValue> operand = new List<EnumValue>();
        	operand.Add(new EnumValue{Value= (int) EventOperand.None,EnumStringId=EVENT_OPERAND_STR+EventOperand.None}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput1_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput1_state}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput2_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput2_state}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput3_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput3_state}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput4_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput4_state}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput5_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput5_state}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput6_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput6_state}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.LogicalInput7_state,EnumStringId= EVENT_OPERAND_STR+EventOperand.LogicalInput7_state}); 
            #region CUSTON_EVENT_STATUS
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent1_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent1_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent2_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent2_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent3_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent3_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent4_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent4_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent5_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent5_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent6_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent6_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent7_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent7_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent8_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent8_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent9_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent9_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomEvent10_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomEvent10_status}); 
            #endregion

            #region PULSEMETER
            // These are pulse-meter status operands, distinct from the pulse-meter value operands
            // offered in the analog list.
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter1_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter1_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter2_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter2_status});
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter3_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter3_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter4_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter4_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter5_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter5_status}); 
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter6_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter6_status});
            operand.Add(new EnumValue{Value= (int) EventOperand.CustomPulseMeter7_status,EnumStringId= EVENT_OPERAND_STR+EventOperand.CustomPulseMeter7_status}); 
            #endregion

            return operand;

        }

        /// <summary>
        /// The stored operand is not checked against AvailableOperand1Types, so any EventOperand
        /// value can be held and serialized.
        /// </summary>
        [DataMember]
        public EventOperand Operand1 { get; set; }

        /// <summary>
        /// Like Operand1, this is independent of its choice list.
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
        /// This is bounded only by the 0 to 50 rule, and only after InitializeValidation has run.
        /// </summary>
        [DataMember]
        public int AnalogicalValueHyst { get; set; }

        /// <summary>
        /// This shares its ±9999999 bound with AnalogicalValueHigh, but the two are never compared
        /// with each other.
        /// </summary>
        [DataMember]
        public int AnalogicalValueLow { get; set; }

        [DataMember]
        public int AnalogicalValueHigh { get; set; }



        #endregion //DATA_CONTRACT
    }
}
