/*
 * Describes option-module inputs and outputs. CfgInputOutputBase carries where a channel sits:
 * module number, index, sequence number and module type. CfgAnalogInput adds a name, an analog
 * mode and unit, and two integer X and Y pairs, builds the mode and unit choice lists in its
 * constructor, and registers length and range rules in InitializeValidation. CfgAnalogOutput
 * inherits all of that, including the choice lists and rules, and adds a service id, an instance
 * type and a list of option module service names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgInputOutputBase : CCfgSectionContentChildBase
    {
        #region Public Properties

        [DataMember]
        public int OptionModuleNumber { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public int SequenceNumber { get; set; }

        [DataMember]
        public OptionModuleType ModuleType { get; set; }

        #endregion Public Properties
    }

    [DataContract]
    public class CfgAnalogInput : CfgInputOutputBase
    {
        /// <summary>
        /// Prefixes for the string ids of the choice lists; these field initializers run before the
        /// constructor body, so they are set when the Assign methods read them.
        /// </summary>
        private string OutputTypeStr = "AnalogicalMode_";
        private string OutputUnitStr = "AnalogicalIOUnit_";

        /// <summary>
        /// Both choice lists are filled here, so every new instance, including each
        /// CfgAnalogOutput, starts with them populated.
        /// </summary>
        public CfgAnalogInput()
        {
            AssignAvailableOutputType();

            AssignAvailableAnalogicalIOUnit();
        }
        #region Public Properties
        [DataMember]
        public IList<EnumValue> AvailableOutputType { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableOutputUnit { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public AnalogicalMode AnalogType { get; set; }

        [DataMember]
        public AnalogicalIOUnit AnalogInputUnit { get; set; }

        [DataMember]
        public int XOneValue { get; set; }

        [DataMember]
        public int YOneValue { get; set; }
        [DataMember]
        public int XTwoValue { get; set; }

        [DataMember]
        public int YTwoValue { get; set; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Calls the base first, then adds three rules: Name must be 1 to 32 characters and each Y
        /// value must lie within -9999999 and 9999999, with the bounds passed as text for the
        /// message. Both Y rules share the "AnalogicalYValue" key; the X values, the mode and the
        /// unit get no rules here.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string> { (1).ToString(), (32).ToString() });
            ValidationManager.SetRuleFor(() => YOneValue, new RangeValidator<int>(-9999999, 9999999), "AnalogicalYValue", new List<string> { (-9999999).ToString(), (9999999).ToString() });
            ValidationManager.SetRuleFor(() => YTwoValue, new RangeValidator<int>(-9999999, 9999999), "AnalogicalYValue", new List<string> { (-9999999).ToString(), (9999999).ToString() });
        }

        /// <summary>
        /// Offers two modes, mA0_20 and mA4_20; for example the second gets the id
        /// "AnalogicalMode_mA4_20" and its enum's integer value.
        /// </summary>
        private void AssignAvailableOutputType()
        {
            AvailableOutputType = new List<EnumValue>();

            AvailableOutputType.Add(new EnumValue() { Value = (int)AnalogicalMode.mA0_20, EnumStringId = OutputTypeStr + AnalogicalMode.mA0_20.ToString() });
            AvailableOutputType.Add(new EnumValue() { Value = (int)AnalogicalMode.mA4_20, EnumStringId = OutputTypeStr + AnalogicalMode.mA4_20.ToString() });
        }

        /// <summary>
        /// Builds fourteen unit choices in a fixed order ending with CustomUnit and None; each id
        /// is the prefix plus the enum name, so AnalogicalIOUnit.KW becomes "AnalogicalIOUnit_KW".
        /// A new list replaces any earlier one.
        /// </summary>
        private void AssignAvailableAnalogicalIOUnit()
        {
            AvailableOutputUnit = new List<EnumValue>();

            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.A, EnumStringId = OutputUnitStr + AnalogicalIOUnit.A.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.V, EnumStringId = OutputUnitStr + AnalogicalIOUnit.V.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.W, EnumStringId = OutputUnitStr + AnalogicalIOUnit.W.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.KW, EnumStringId = OutputUnitStr + AnalogicalIOUnit.KW.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.VAR, EnumStringId = OutputUnitStr + AnalogicalIOUnit.VAR.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.KVAR, EnumStringId = OutputUnitStr + AnalogicalIOUnit.KVAR.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.VA, EnumStringId = OutputUnitStr + AnalogicalIOUnit.VA.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.KVA, EnumStringId = OutputUnitStr + AnalogicalIOUnit.KVA.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.C, EnumStringId = OutputUnitStr + AnalogicalIOUnit.C.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.F, EnumStringId = OutputUnitStr + AnalogicalIOUnit.F.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.mbar, EnumStringId = OutputUnitStr + AnalogicalIOUnit.mbar.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.bar, EnumStringId = OutputUnitStr + AnalogicalIOUnit.bar.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.CustomUnit, EnumStringId = OutputUnitStr + AnalogicalIOUnit.CustomUnit.ToString() });
            AvailableOutputUnit.Add(new EnumValue() { Value = (int)AnalogicalIOUnit.None, EnumStringId = OutputUnitStr + AnalogicalIOUnit.None.ToString() });
        }
        #endregion Public Methods
    }

    [DataContract]
    public class CfgAnalogOutput : CfgAnalogInput
    {
        #region Public Properties

        [DataMember]
        public string ServiceID { get; set; }

        [DataMember]
        public int InstanceType { get; set; }

        /// <summary>
        /// No constructor here sets this list, so it is null until assigned.
        /// </summary>
        [DataMember]
        public IList<string> OptionModuleServices { get; set; }

        #endregion Public Properties
    }
}
