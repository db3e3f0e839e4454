/*
 * Describes a logical input channel. The constructor fills three option lists of value/string-id
 * pairs, for pulse units, input types and modes, and registers Name in the inherited
 * property-dependency dictionary. The chosen settings, pulse-meter weight and timing are kept in
 * serializable properties. InitializeValidation builds its own validation manager with length
 * rules for the two names and range rules for the pulse weight and the on/off time.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{

    #region enum

    #endregion

    /// <summary>
    /// Only members marked DataMember are serialized, so the prefix fields and ValidationManager
    /// are not part of the contract.
    /// </summary>
    [DataContract]
    public class CfgLogicalInput : CfgInputOutputBase
    {
        /// <summary>
        /// Each prefix is joined to an enum member name to form a string id: "InputType_" + "NC"
        /// gives "InputType_NC". Field initializers run before the constructor body, so the
        /// prefixes are ready when the Assign methods use them.
        /// </summary>
        private string PulseUnitstr = "PulseUnit_";
        private string InputTypeStr = "InputType_";
        private string ModeStr = "LogicalIOMode_";

        /// <summary>
        /// The three lists are DataMembers. The serializer skips constructors, so a deserialized
        /// instance carries the lists from the data and does not run these steps.
        /// </summary>
        public CfgLogicalInput()
        {
            // Each Assign call creates a new list, so each list is replaced rather than appended
            // to, and the order of the calls does not matter.
            AssignAvailablePulseUnit();
            AssignAvailableInputType();
            AssignAvailableLogicalMode();
            // nameof(Name) yields the key "Name". Name and MultiFluidName both carry
            // AttrJBusVersionDependent, but only Name is registered here.
            this.PropertyDependencyDictionary.Add(nameof(Name), new CPropertyDependencyItem());
        }

        /// <summary>
        /// Null until InitializeValidation runs; each call assigns a new manager and drops rules
        /// added before.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        #region Public Property
        /// <summary>
        /// Pulse Unit
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailablePulseUnit { get; set; }

        /// <summary>
        /// Input Type
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableInputType { get; set; }

        /// <summary>
        /// Mode
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLogicalIOMode { get; set; }

        /// <summary>
        /// Mode
        /// </summary>
        [DataMember]
        public LogicalIOMode Mode { get; set; }

        /// <summary>
        /// Input Type
        /// </summary>
        [DataMember]
        public InputType IOType { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        [AttrJBusVersionDependent]
        public String Name { get; set; }

        /// <summary>
        /// Pulse meter weight
        /// </summary>
        [DataMember]
        public double PulseMeterWeight { get; set; }

        /// <summary>
        /// Pulse Unit
        /// </summary>
        [DataMember]
        public PulseUnit PulseMeterUnit { get; set; }

        /// <summary>
        /// Unit
        /// </summary>
        [DataMember]
        public Int32 Unit { get; set; }

        /// <summary>
        /// Time
        /// </summary>
        [DataMember]
        public double TimeOnOff { get; set; }
        /// <summary>
        /// MultiFluid Name
        /// </summary>
        [DataMember]
        [AttrJBusVersionDependent]
        public string MultiFluidName { get; set; }

        /// <summary>
        /// Nature
        /// </summary>
        [DataMember]
        public int Nature { get; set; }

        /// <summary> 
        /// Usage
        /// </summary>
        [DataMember]
        public int Usage { get; set; }
        #endregion 
        #region Override
        /// <summary>
        /// Does not call the base InitializeValidation and starts a fresh manager, so the manager
        /// built here holds only the four rules below.
        /// </summary>
        public override void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            
            // Name gets the 1-to-32 length rule and the same message id as the analog input name.
            ValidationManager.SetRuleFor(
                () => Name,
                new LengthOfStringValidator(1, 32),
                "EciAnaLogicalInputNameLengthValidation",new List<String>() { 1.ToString(), 32.ToString() });
            // MultiFluidName gets the identical rule, so an empty one falls below the minimum
            // length of 1 just as an empty Name does.
            ValidationManager.SetRuleFor(
                () => MultiFluidName,
                new LengthOfStringValidator(1, 32),
                 "EciAnaLogicalInputNameLengthValidation", new List<String>() { 1.ToString(), 32.ToString() });

            // The weight range starts at 0 while TimeOnOff starts at 0.03, so a zero time falls
            // below its range.
            ValidationManager.SetRuleFor(
                () => PulseMeterWeight,
                new RangeValidator<double>(0, 9999),
                "PulseMeterWeightValueError",new List<String>() { 0.ToString(), 9999.ToString() });

            // 0.03.ToString() uses the current culture, so the message argument reads "0,03" where
            // the decimal separator is a comma; the validator itself is given the double 0.03.
            ValidationManager.SetRuleFor(
                () => TimeOnOff,
                 new RangeValidator<double>(0.03, 9999),
                 "TimeOnOffValueValueError", new List<String>() { 0.03.ToString(), 9999.ToString() });
        }

        #endregion

        #region Private Method 
        /// <summary>
        /// Assign Available Pulse Unit
        /// </summary>
        private void AssignAvailablePulseUnit()
        {
            // Builds 25 entries in this order: base units from Wh to CustomUnit, then the
            // k-prefixed units, then the M-prefixed units, with None last.
            AvailablePulseUnit = new List<EnumValue>();
            // Value is the enum's int; the string id here is "PulseUnit_Wh".
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.Wh, EnumStringId = this.PulseUnitstr + PulseUnit.Wh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.varh, EnumStringId = this.PulseUnitstr + PulseUnit.varh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.VAh, EnumStringId = this.PulseUnitstr + PulseUnit.VAh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.m3, EnumStringId = this.PulseUnitstr + PulseUnit.m3.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.Nm3, EnumStringId = this.PulseUnitstr + PulseUnit.Nm3.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.J, EnumStringId = this.PulseUnitstr + PulseUnit.J.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.Imp, EnumStringId = this.PulseUnitstr + PulseUnit.Imp.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.L, EnumStringId = this.PulseUnitstr + PulseUnit.L.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.CustomUnit, EnumStringId = this.PulseUnitstr + PulseUnit.CustomUnit.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kWh, EnumStringId = this.PulseUnitstr + PulseUnit.kWh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kvarh, EnumStringId = this.PulseUnitstr + PulseUnit.kvarh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kVAh, EnumStringId = this.PulseUnitstr + PulseUnit.kVAh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.km3, EnumStringId = this.PulseUnitstr + PulseUnit.km3.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kNm3, EnumStringId = this.PulseUnitstr + PulseUnit.kNm3.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kJ, EnumStringId = this.PulseUnitstr + PulseUnit.kJ.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kImp, EnumStringId = this.PulseUnitstr + PulseUnit.kImp.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.kL, EnumStringId = this.PulseUnitstr + PulseUnit.kL.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.MWh, EnumStringId = this.PulseUnitstr + PulseUnit.MWh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.Mvarh, EnumStringId = this.PulseUnitstr + PulseUnit.Mvarh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.MVAh, EnumStringId = this.PulseUnitstr + PulseUnit.MVAh.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.Mm3, EnumStringId = this.PulseUnitstr + PulseUnit.Mm3.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.MNm3, EnumStringId = this.PulseUnitstr + PulseUnit.MNm3.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.MJ, EnumStringId = this.PulseUnitstr + PulseUnit.MJ.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.MImp, EnumStringId = this.PulseUnitstr + PulseUnit.MImp.ToString() });
            AvailablePulseUnit.Add(new EnumValue() { Value = (int)PulseUnit.None, EnumStringId = this.PulseUnitstr + PulseUnit.None.ToString() });
        }

        /// <summary>
        /// Assign Available Input Type
        /// </summary>
        private void AssignAvailableInputType()
        {
            // Two input types are offered, NO and NC, with ids "InputType_NO" and "InputType_NC".
            AvailableInputType = new List<EnumValue>();
            AvailableInputType.Add(new EnumValue() { Value = (int)InputType.NO, EnumStringId = this.InputTypeStr + InputType.NO.ToString() });
            AvailableInputType.Add(new EnumValue() { Value = (int)InputType.NC, EnumStringId = this.InputTypeStr + InputType.NC.ToString() });
        }

        /// <summary>
        /// Assign Available Logical Mode
        /// </summary>
        private void AssignAvailableLogicalMode()
        {
            // Four modes are offered in this order; the last has the id
            // "LogicalIOMode_TripBreaker".
            AvailableLogicalIOMode = new List<EnumValue>();
            AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.BinStateAndPulseMeter, EnumStringId = this.ModeStr + LogicalIOMode.BinStateAndPulseMeter.ToString() });
            AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.PulseMeter, EnumStringId = this.ModeStr + LogicalIOMode.PulseMeter.ToString() });
            AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.TopSynchro, EnumStringId = this.ModeStr + LogicalIOMode.TopSynchro.ToString() });
            AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.TripBreaker, EnumStringId = this.ModeStr + LogicalIOMode.TripBreaker.ToString() });
        }
        #endregion
       
    }
}
