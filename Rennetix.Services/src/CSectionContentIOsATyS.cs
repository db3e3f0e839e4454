/*
 * Defines serializable configuration records for switch inputs and outputs, plus two section
 * containers that each hold a list of them. Each CfgInput and CfgOutput fills its choice lists in
 * its constructor. Each entry pairs an enum member's integer value with a text id built from a
 * fixed prefix and the member name. The records also carry the chosen function and contact state,
 * two flags and an index. The two section classes own only a list of these records. Their Value
 * and DefaultUnit are empty strings, so ToFormattedString yields an empty string whatever format
 * is passed.
 */
namespace Rennetix.Services
{
    using Ixvetia.Validation;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// One configurable input: the chosen function and contact state, two flags and an index,
    /// carried together with the full set of choices it may take. Only members marked DataMember
    /// take part in data-contract serialization, so ValidationManager and the two prefix fields are
    /// left out.
    /// </summary>
    [DataContract]
    public class CfgInput
    {
        /// <summary>
        /// Fills both choice lists so that a newly built input always carries them.
        /// DataContractSerializer does not run constructors when it deserializes, so in that case
        /// the lists hold whatever the serialized data carried.
        /// </summary>
        public CfgInput()
        {
            AssignAvailableInputFunctions();
            AssignAvailableInputStates();
        }

        /// <summary>
        /// Prefix for function text ids: Alarm1 becomes "SwitchInputFunction_Alarm1".
        /// </summary>
        private string SwitchInputFunctionstr = "SwitchInputFunction_";
        /// <summary>
        /// Prefix for state text ids: NO becomes "InputType_NO".
        /// </summary>
        private string InputTypeStr = "InputType_";
        /// <summary>
        /// Not a DataMember, so it is not serialized; it stays null until InitializeValidation
        /// assigns it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputFunctions { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputStates { get; set; }

        /// <summary>
        /// Replaces ValidationManager with a new instance and adds no rules itself, so calling it
        /// again drops any rules set on the previous instance.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }

        /// <summary>
        /// Builds a new list each time rather than appending, so repeat calls do not duplicate
        /// entries. Entries keep the insertion order, which is not numeric: None is tenth here.
        /// Value stores the enum's integer, so code that matches against InputFunction must compare
        /// Value, not list position.
        /// </summary>
        public void AssignAvailableInputFunctions()
        {
            AvailableInputFunctions = new List<EnumValue>();

            // Each line casts the member to int for Value and appends the member name to the
            // prefix for EnumStringId. A member added to SwitchInputFunction appears in the list
            // only if a line is added for it here.
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Alarm1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Alarm1.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Alarm2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Alarm2.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.ExternalOrderOffLoad, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ExternalOrderOffLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.ExternalOrderOnLoad, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ExternalOrderOnLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Fault1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Fault1.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Fault2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Fault2.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Inhibition, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Inhibition.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.LoadShedding, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.LoadShedding.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.MSR, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.MSR.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.None, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.None.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.OA1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.OA1.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.OA2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.OA2.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.PRI, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.PRI.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.RST, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.RST.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.RTC, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.RTC.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Source1Available, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Source1Available.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Source2Available, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Source2Available.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TestOffLoad, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TestOffLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TestOnLoad, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TestOnLoad.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TimeRange1Validate, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange1Validate.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TimeRange2Validate, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange2Validate.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TimeRange3Validate, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange3Validate.ToString() });
            AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TimeRange4Validate, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeRange4Validate.ToString() });
        }

        /// <summary>
        /// Builds the two contact-state choices, NO then NC, again as a new list.
        /// </summary>
        private void AssignAvailableInputStates()
        {
            AvailableInputStates = new List<EnumValue>();

            AvailableInputStates.Add(new EnumValue() { Value = (int)InputType.NO, EnumStringId = InputTypeStr + InputType.NO.ToString() });
            AvailableInputStates.Add(new EnumValue() { Value = (int)InputType.NC, EnumStringId = InputTypeStr + InputType.NC.ToString() });
        }

        /// <summary>
        /// Selected function, stored as the enum itself; its matching entry in
        /// AvailableInputFunctions is the one whose Value equals its int cast.
        /// </summary>
        [DataMember]
        public SwitchInputFunction InputFunction { get; set; }

        /// <summary>
        /// Selected contact state, drawn from the same InputType members used to build
        /// AvailableInputStates.
        /// </summary>
        [DataMember]
        public InputType InputState { get; set; }

        [DataMember]
        public bool IsExternal { get; set; }

        [DataMember]
        public bool IsAvailable { get; set; }

        [DataMember]
        public int IndexNumber { get; set; }
    }

    /// <summary>
    /// Output counterpart of CfgInput with the same shape: selected function and state, two flags,
    /// an index and two choice lists built in the constructor.
    /// </summary>
    [DataContract]
    public class CfgOutput
    {
        /// <summary>
        /// Builds the function list, then the state list; neither reads the other, so the order of
        /// these two calls has no effect.
        /// </summary>
        public CfgOutput()
        {
            AssignOutputFunctions();
            AssignOutputStates();
        }

        /// <summary>
        /// Prefix for function text ids: S1A becomes "SwitchOutputFunction_S1A".
        /// </summary>
        private string SwitchOutputFunctionstr = "SwitchOutputFunction_";
        /// <summary>
        /// Prefix for state text ids, giving "OutputType_NO" and "OutputType_NC".
        /// </summary>
        private string OutputTypeStr = "OutputType_";
        /// <summary>
        /// Not serialized; null until InitializeValidation assigns a new instance.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Swaps in a new, empty ValidationManager, discarding any rules held by the previous one.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }

        /// <summary>
        /// Builds a new list on each call. None comes first, then the other members in the fixed
        /// order written here, 32 entries in all. List position therefore differs from the enum's
        /// integer Value.
        /// </summary>
        private void AssignOutputFunctions()
        {
            AvailableOutputFunctions = new List<EnumValue>();
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.None, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.None.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.S1A, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.S1A.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.S2A, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.S2A.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.SCA, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SCA.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.CA1, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.CA1.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.CA2, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.CA2.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.CA0, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.CA0.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.LO1, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LO1.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.LO2, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LO2.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.LSC, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LSC.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.FLT, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.FLT.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.POP, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.POP.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C01, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C01.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C02, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C02.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C03, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C03.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C04, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C04.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C05, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C05.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C06, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C06.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C07, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C07.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C08, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C08.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C09, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C09.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C10, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C10.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C11, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C11.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C12, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C12.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C13, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C13.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.C14, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.C14.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.LCK, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.LCK.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.PTS, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.PTS.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.EES, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.EES.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.COM, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.COM.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.COP, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.COP.ToString() });
            AvailableOutputFunctions.Add(new EnumValue() { Value = (int)SwitchOutputFunction.MAN, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.MAN.ToString() });
        }

        /// <summary>
        /// Builds the NO and NC choices under the output prefix, NO first.
        /// </summary>
        private void AssignOutputStates()
        {
            AvailableOutputStates = new List<EnumValue>();

            AvailableOutputStates.Add(new EnumValue() { Value = (int)InputType.NO, EnumStringId = OutputTypeStr + InputType.NO.ToString() });
            AvailableOutputStates.Add(new EnumValue() { Value = (int)InputType.NC, EnumStringId = OutputTypeStr + InputType.NC.ToString() });
        }

        [DataMember]
        public SwitchOutputFunction OutputFunction { get; set; }

        [DataMember]
        public OutputType OutputState { get; set; }

        [DataMember]
        public bool IsExternal { get; set; }

        [DataMember]
        public bool IsAvailable { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableOutputFunctions { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableOutputStates { get; set; }

        [DataMember]
        public int IndexNumber { get; set; }

    }

    /// <summary>
    /// Configuration section holding the inputs list. It carries no scalar value of its own, so its
    /// text forms are empty.
    /// </summary>
    [DataContract]
    public class CSectionContentInputsATyS : CCfgSectionContentBase, Setup.ICfgSectionContentInputs
    {
        /// <summary>
        /// Starts with an empty, non-null list; entries are added by callers.
        /// </summary>
        public CSectionContentInputsATyS()
        {
            Inputs = new List<CfgInput>();
        }

        /// <summary>
        /// Always the empty string; calling ToString on a string returns the same text, so the
        /// culture argument changes nothing.
        /// </summary>
        public override string Value
        {
            get
            {
                string toReturn = string.Empty;
                return toReturn.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, so the result is always empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// No unit applies to a list section, so this is empty too.
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// Each entry carries its own choice lists, so serializing the section repeats those lists
        /// once per input.
        /// </summary>
        [DataMember]
        public IList<CfgInput> Inputs { get; set; }

        /// <summary>
        /// Adds no rules beyond the base's. The inputs in the list are not validated from here,
        /// because CfgInput.InitializeValidation is not called.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }

    /// <summary>
    /// Same shape as the inputs section, holding CfgOutput records instead.
    /// </summary>
    [DataContract]
    public class CSectionContentOutputsATyS : CCfgSectionContentBase, Setup.ICfgSectionContentOutput
    {
        /// <summary>
        /// Empty, non-null list at construction.
        /// </summary>
        public CSectionContentOutputsATyS()
        {
            Outputs = new List<CfgOutput>();
        }

        /// <summary>
        /// Empty string, as in the inputs section.
        /// </summary>
        public override string Value
        {
            get
            {
                string toReturn = string.Empty;
                return toReturn.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns Value whatever the arguments are.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// Each output brings its own function and state lists into serialization.
        /// </summary>
        [DataMember]
        public IList<CfgOutput> Outputs { get; set; }

        /// <summary>
        /// Only the base setup runs; no rules for the output records are added here.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}
