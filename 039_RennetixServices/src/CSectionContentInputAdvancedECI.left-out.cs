/*
 * Configuration sections for device inputs, each carrying serialized settings and range rules
 * registered with a ValidationManager. CSectionContentInputAdvancedECI holds advanced input
 * settings and adds two 1-to-60 rules on top of its base's rules. CSectionContentInputECI
 * describes one input: its constructor fills the lists of modes and units to choose from, and its
 * InitializeValidation creates the ValidationManager and registers the rules, so it must run
 * before anything is validated. CSectionContentInputsECI is the container that holds a list of
 * those inputs.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation; 
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentInputAdvancedECI : CCfgSectionContentBase, ICfgSectionContentInputAdv
    {

        public CSectionContentInputAdvancedECI()
        {

        }

        [DataMember]
        public int LoadCurveBaseIntegrationTime { get; set; }

        [DataMember]
        public TimeSpan DailyMeterStartTime { get; set; }

        [DataMember]
        public AdvInputExternalSynchroType InputExternalSynchroType { get; set; }

        [DataMember]
        public int ExternalSynchroPeriod { get; set; }

        [DataMember]
        public AdvInputCurrencyUnit AdvInputCurrencyUnit { get; set; }

        /// <summary>
        /// Runs the base rules first, then adds rules on the same ValidationManager. The last two
        /// arguments repeat the bounds as text for the message, so a changed bound must be changed
        /// in both places.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor<int>(() => LoadCurveBaseIntegrationTime, new RangeValidator<int>(1, 60), "EciAdvancedInputLoadCurveRangeValidation", 1.ToString(), 60.ToString());
            ValidationManager.SetRuleFor<int>(() => ExternalSynchroPeriod, new RangeValidator<int>(1, 60), "EciAdvancedInputExternalSyncPeroidRangeValidation", 1.ToString(), 60.ToString());
        }

        public override string Value
        {
            // Yields an empty string whatever the settings are; ToFormattedString below returns it
            // unchanged and ignores its arguments.
            get { return string.Empty.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

    }
    /// <summary>
    /// Not derived from the section base, so it owns its ValidationManager. That property has no
    /// DataMember and is not serialized, so after deserialization InitializeValidation must be
    /// called again before any rule is checked.
    /// </summary>
    [DataContract]
    public class CSectionContentInputECI
    {
        /// <summary>
        /// Fills the two choice lists; the ValidationManager property stays unset until
        /// InitializeValidation runs.
        /// </summary>
        public CSectionContentInputECI()
        {
            ValidationManager validation = new ValidationManager();

            AssignInputUnitFunctions();

            //Input Mode 
            AvailableInputMode = new System.Collections.Generic.List<EnumValue>();
            // Each entry pairs a stored number with a text id built from the enum name, e.g. 1
            // with "InputMode_PulseMeter". The numbers are literals, so they must be kept in step
            // with InputMode's values by hand.
            AvailableInputMode.Add(new EnumValue { Value = 0, EnumStringId = "InputMode_" + InputMode.Disable.ToString() });
            AvailableInputMode.Add(new EnumValue { Value = 1, EnumStringId = "InputMode_" + InputMode.PulseMeter.ToString() });
            AvailableInputMode.Add(new EnumValue { Value = 2, EnumStringId = "InputMode_" + InputMode.LogicalInput.ToString() });
        }

        public ValidationManager ValidationManager { get; set; }

        #region Available Lists

        [DataMember]
        public System.Collections.Generic.IList<EnumValue> AvailableInputMode { get; set; }

        [DataMember]
        public System.Collections.Generic.IList<EnumValue> AvailableInputUnit { get; set; }

        #endregion

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public InputMode Mode { get; set; }

        [DataMember]
        public InputType Type { get; set; }

        [DataMember]
        public int Delay { get; set; }

        [DataMember]
        public int Weight { get; set; }

        [DataMember]
        public InputUnit Unit { get; set; }

        [DataMember]
        public int IntegrationTime { get; set; }

        [DataMember]
        public InputSynchronizationType SynchronizationType { get; set; }

        [DataMember]
        public int TimeOnOff { get; set; }

        [DataMember]
        public InputCurrencyConversionEnabled CurrencyConversionEnabled { get; set; }

        [DataMember]
        public int CurrencyConvrsionRate { get; set; }

        [DataMember]
        public InputCustomMeterMode CustomMeterMode { get; set; }

        [DataMember]
        public InputCustomMeterFrequency CustomMeterFrequency { get; set; }

        [DataMember]
        public DateTime CustomMeterStartDateTime { get; set; }

        [DataMember]
        public DateTime CustomMeterEndDateTime { get; set; }

        [DataMember]
        public InputCustomMeterWeekDay CustomMeterStartWeekDay { get; set; }

        [DataMember]
        public InputCustomMeterWeekDay CustomMeterEndWeekDay { get; set; }

        /// <summary>
        /// Prefix joined to each InputUnit name to form the text id of a unit choice.
        /// </summary>
        string InputUnitFunctionstr = "InputUnit_";
        /// <summary>
        /// Replaces AvailableInputUnit with fifteen entries numbered 0 to 14. The base units take 0
        /// to 7, then their kilo forms take 8 to 14 in the same order, so Wh at 1 pairs with kWh at
        /// 8.
        /// </summary>
        private void AssignInputUnitFunctions()
        {
            AvailableInputUnit = new System.Collections.Generic.List<EnumValue>();
            AvailableInputUnit.Add(new EnumValue { Value = 0, EnumStringId = InputUnitFunctionstr + InputUnit.None.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 1, EnumStringId = InputUnitFunctionstr + InputUnit.Wh.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 2, EnumStringId = InputUnitFunctionstr + InputUnit.varh.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 3, EnumStringId = InputUnitFunctionstr + InputUnit.VAh.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 4, EnumStringId = InputUnitFunctionstr + InputUnit.m3.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 5, EnumStringId = InputUnitFunctionstr + InputUnit.Nm3.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 6, EnumStringId = InputUnitFunctionstr + InputUnit.J.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 7, EnumStringId = InputUnitFunctionstr + InputUnit.Imp.ToString() });

            // As above, each Value is a literal, so inserting a unit means renumbering by hand;
            // for example, Value 11 gets the id "InputUnit_km3".
            AvailableInputUnit.Add(new EnumValue { Value = 8, EnumStringId = InputUnitFunctionstr + InputUnit.kWh.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 9, EnumStringId = InputUnitFunctionstr + InputUnit.kvarh.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 10, EnumStringId = InputUnitFunctionstr + InputUnit.kVAh.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 11, EnumStringId = InputUnitFunctionstr + InputUnit.km3.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 12, EnumStringId = InputUnitFunctionstr + InputUnit.kNm3.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 13, EnumStringId = InputUnitFunctionstr + InputUnit.kJ.ToString() });
            AvailableInputUnit.Add(new EnumValue { Value = 14, EnumStringId = InputUnitFunctionstr + InputUnit.kImp.ToString() });
        }

        /// <summary>
        /// Creates a fresh ValidationManager on each call, so any rules registered before are
        /// dropped and the six rules below are the whole set. For example, a Name of 11 characters
        /// or a TimeOnOff of 2 falls outside its rule.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            ValidationManager.SetRuleFor<int>(() => Delay, new RangeValidator<int>(0, 999), "EciInputDelayRangeValidation", 0.ToString(), 999.ToString());
            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 10), "EciInputNameLengthValidation", 1.ToString(), 10.ToString());

            ValidationManager.SetRuleFor<int>(() => IntegrationTime, new RangeValidator<int>(1, 60), "EciInputIntegrationTimeValidation", 1.ToString(), 60.ToString());

            ValidationManager.SetRuleFor<int>(() => Weight, new RangeValidator<int>(0, 99999), "EciInputWeightRangeValidator", 0.ToString(), 99999.ToString());

            ValidationManager.SetRuleFor<int>(() => TimeOnOff, new RangeValidator<int>(3, 100), "EciInputTimeOnOffRangeValidation", 3.ToString(), 100.ToString());

            ValidationManager.SetRuleFor<int>(() => CurrencyConvrsionRate, new RangeValidator<int>(0, 99999999), "EciInputCurrencyConversionRateValidation", 0.ToString(), 99999999.ToString());
        }

    }
    /// <summary>
    /// Container section whose Inputs list starts empty. Each entry keeps its own
    /// ValidationManager, so an input's rules are set up only by calling that input's own
    /// InitializeValidation.
    /// </summary>
    [DataContract]
    public class CSectionContentInputsECI : CCfgSectionContentBase, ICfgSectionContentInputs
    {
        public CSectionContentInputsECI()
        {
            Inputs = new System.Collections.Generic.List<CSectionContentInputECI>();
        }

        [DataMember]
        public System.Collections.Generic.List<CSectionContentInputECI> Inputs { get; set; }

        /// <summary>
        /// Always an empty string, whatever Inputs holds; ToFormattedString returns the same and
        /// ignores its arguments.
        /// </summary>
        public override string Value
        {
            get { return string.Empty.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
    }
}
