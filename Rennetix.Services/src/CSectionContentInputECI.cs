/*
 * Describes one configurable input: its name, mode, type, unit, timing, currency conversion and
 * custom meter window, all serialized as data members. The constructor fills the two selection
 * lists, AvailableInputUnit and AvailableInputMode. Each entry pairs a number with a string id
 * built from a prefix and an enum member's name. Validation is a separate step: the constructor
 * does not set the ValidationManager property, so InitializeValidation must run before it is used.
 * This type has no base class, so it builds its own ValidationManager instead of extending an
 * inherited one.
 */
using Ixvetia.Validation;
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentInputECI
    {
        /// <summary>
        /// Prefix for the unit string ids. As a field initializer it is assigned before the
        /// constructor body calls AssignInputUnitFunctions.
        /// </summary>
        string InputUnitFunctionstr = "InputUnit_" ;

        public CSectionContentInputECI()
        {
            ValidationManager validationManager = new ValidationManager();
            // Replaces AvailableInputUnit with a fresh list of 15 entries.
            AssignInputUnitFunctions();
            AvailableInputMode = new List<EnumValue>();
            // Mode ids take the form "InputMode_" plus the member name, for example
            // "InputMode_PulseMeter" for Value 1. The numbers are literals, not read from the
            // enum.
            AvailableInputMode.Add(new EnumValue() { Value = 0, EnumStringId = "InputMode_" + InputMode.Disable.ToString() });
            AvailableInputMode.Add(new EnumValue() { Value = 1, EnumStringId = "InputMode_" + InputMode.PulseMeter.ToString() });
            AvailableInputMode.Add(new EnumValue() { Value = 2, EnumStringId = "InputMode_" + InputMode.LogicalInput.ToString() });
        }

        /// <summary>
        /// Not a data member, so it is not serialized. It holds the rules that InitializeValidation
        /// registers.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public IList<EnumValue> AvailableInputMode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public IList<EnumValue> AvailableInputUnit { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputMode Mode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputType Type { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Delay { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Weight { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputUnit Unit { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int IntegrationTime { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputSynchronizationType SynchronizationType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int TimeOnOff { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputCurrencyConversionEnabled CurrencyConversionEnabled { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int CurrencyConvrsionRate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputCustomMeterMode CustomMeterMode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputCustomMeterFrequency CustomMeterFrequency { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public DateTime CustomMeterStartDateTime { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public DateTime CustomMeterEndDateTime { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputCustomMeterWeekDay CustomMeterStartWeekDay { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public InputCustomMeterWeekDay CustomMeterEndWeekDay { get; set; }

        /// <summary>
        /// Each call creates a new ValidationManager, so rules from an earlier call are dropped
        /// rather than registered twice.
        /// </summary>
        public void InitializeValidation()
        {
            this.ValidationManager = new ValidationManager();

            // Bounds by property: Delay 0 to 999, Name length 1 to 10, IntegrationTime 1 to 60,
            // Weight 0 to 99999, TimeOnOff 3 to 100, CurrencyConvrsionRate 0 to 99999999. A
            // freshly built input has 0 in every int, so IntegrationTime and TimeOnOff start below
            // their minimums until they are set.
            this.ValidationManager.SetRuleFor(() => Delay, new RangeValidator<int>(0, 999), "EciInputDelayRangeValidation", new List<String>() { 0.ToString(), 999.ToString() });
            this.ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 10), "EciInputNameLengthValidation", new List<String>() { 1.ToString(), 10.ToString() });
            this.ValidationManager.SetRuleFor(() => IntegrationTime, new RangeValidator<int>(1, 60), "EciInputIntegrationTimeValidation", new List<String>() { 1.ToString(), 60.ToString() });
            this.ValidationManager.SetRuleFor(() => Weight, new RangeValidator<int>(0, 99999), "EciInputWeightRangeValidator", new List<String>() { 0.ToString(), 99999.ToString() });
            this.ValidationManager.SetRuleFor(() => TimeOnOff, new RangeValidator<int>(3, 100), "EciInputTimeOnOffRangeValidation", new List<String>() { 3.ToString(), 100.ToString() });
            // 99999999 is within the range of int, so the integer rule fits the property's type.
            this.ValidationManager.SetRuleFor(() => CurrencyConvrsionRate , new RangeValidator<int>(0, 99999999), "EciInputCurrencyConversionRateValidation", new List<String>() { 0.ToString(), 99999999.ToString() });
        }

        /// <summary>
        /// Builds the unit list with Value 0 to 14 in order. Each id is "InputUnit_" plus the
        /// unit's name; for example, Value 8 gives "InputUnit_kWh". Each Value is a literal, not
        /// the enum member's own number.
        /// </summary>
        void AssignInputUnitFunctions()
        {
            AvailableInputUnit = new List<EnumValue>();

            AvailableInputUnit.Add(new EnumValue() { Value = 0, EnumStringId = InputUnitFunctionstr+InputUnit.None.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 1, EnumStringId = InputUnitFunctionstr + InputUnit.Wh.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 2, EnumStringId = InputUnitFunctionstr + InputUnit.varh.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 3, EnumStringId = InputUnitFunctionstr + InputUnit.VAh.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 4, EnumStringId = InputUnitFunctionstr + InputUnit.m3.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 5, EnumStringId = InputUnitFunctionstr + InputUnit.Nm3.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 6, EnumStringId = InputUnitFunctionstr + InputUnit.J.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 7, EnumStringId = InputUnitFunctionstr + InputUnit.Imp.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 8, EnumStringId = InputUnitFunctionstr + InputUnit.kWh.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 9, EnumStringId = InputUnitFunctionstr + InputUnit.kvarh.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 10, EnumStringId = InputUnitFunctionstr + InputUnit.kVAh.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 11, EnumStringId = InputUnitFunctionstr + InputUnit.km3.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 12, EnumStringId = InputUnitFunctionstr + InputUnit.kNm3.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 13, EnumStringId = InputUnitFunctionstr + InputUnit.kJ.ToString() });
            AvailableInputUnit.Add(new EnumValue() { Value = 14, EnumStringId = InputUnitFunctionstr + InputUnit.kImp.ToString() });
        }

    }
}
