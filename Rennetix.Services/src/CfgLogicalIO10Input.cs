/*
 * Describes one configurable logical input as a data contract. It holds the chosen settings (name,
 * mode, input type, pulse-meter weight and unit, on/off time, integration period and custom
 * strings) and lists of allowed choices for pulse unit, input type and logical mode. The
 * constructor fills those three lists, so a new object already carries its choices. Each entry
 * pairs a numeric Value with a key made from a fixed prefix and the enum member's name. The
 * constructor never creates a ValidationManager, so no rules exist until InitializeValidation is
 * called.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Only members marked DataMember are serialized, so ValidationManager and the private prefix
    /// strings are left out of the contract.
    /// </summary>
    [DataContract]
    public class CfgLogicalIO10Input : CfgInputOutputBase
    {
        /// <summary>
        /// The three list builders share only the prefix fields, and field initializers have set
        /// those before this body runs, so the order of the calls does not matter.
        /// </summary>
        public CfgLogicalIO10Input()
        {
            this.AssignAvailablePulseUnit();
            AssignAvailableInputType();
            AssignAvailableLogicalMode();
        }

        #region Private Variables

        /// <summary>
        /// These prefixes are joined to enum member names to form EnumStringId keys; PulseUnit.Wh,
        /// for example, yields "PulseUnit_Wh".
        /// </summary>
        private string PulseUnitstr = "PulseUnit_";
        private string InputTypeStr = "InputType_";
        private string ModeStr = "LogicalIOMode_";

        #endregion Private Variables


        #region public variable

        /// <summary>
        /// This is not a data member, so a serialized or deserialized copy carries none; it stays
        /// null until InitializeValidation assigns it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public IList<EnumValue> AvailablePulseUnit { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputType { get; set; }

        /// <summary>
        /// It holds only three of the LogicalIOFunction members, so Mode's type allows more
        /// functions than this list offers.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLogicalIOMode { get; set; }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableInputBreakerFunction { get; set; }
        [DataMember]
        public BreakerFunctions BreakerFunction { get; set; }

        [DataMember]
        public LogicalIOFunction Mode { get; set; }
        [DataMember]
        public InputType IOType { get; set; }

        [DataMember]
        public double TimeOnOff { get; set; }

        [DataMember]
        public YesNoStatus MFStatus { get; set; }

        [DataMember]
        public double PulseMeterWeight { get; set; }

        [DataMember]
        public PulseUnit PulseMeterUnit { get; set; }

        [DataMember]
        public int Nature { get; set; }

        [DataMember]
        public int Usage { get; set; }

        [DataMember]
        public int IntegrationPeriod { get; set; }

        [DataMember]
        public string CustomUnit
        {
            get;
            set;
        }

        [DataMember]
        public string CustomUsage
        {
            get;
            set;
        }

        [DataMember]
        public string CustomNature
        {
            get;
            set;
        }

        [DataMember]
        public string MultiFluidName { get; set; }

        #endregion


        #region Public Method
        /// <summary>
        /// Each call replaces any earlier manager with a new one, so calling it again discards the
        /// old rules instead of adding duplicates. Each rule ties a property, read through a
        /// lambda, to a validator, a message key and the bounds as strings.
        /// </summary>
        public override void InitializeValidation()
        {
            // Validation rule Initialization.
            ValidationManager = new ValidationManager();

            // Name must be 1 to 32 characters long; the two strings repeat those bounds and must
            // be changed together with the validator.
            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>(){
             1.ToString(),
             32.ToString(),
            });
            // MultiFluidName gets the same length limits and the same message key as Name.
            ValidationManager.SetRuleFor<string>(() => MultiFluidName, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>(){
             1.ToString(),
             32.ToString(),
            });

            // Each numeric bound appears twice, once in the validator and once as text, so both
            // must be edited together when a range changes.
            ValidationManager.SetRuleFor<double>(() => PulseMeterWeight, new RangeValidator<double>(0.0, 9999.0), "PulseMeterWeightValueError", new List<string>(){
             0.0.ToString(),
             9999.0.ToString(),
            });
            // Double.ToString uses the current culture, so the text of a bound can vary by locale;
            // 0.01 can become "0,01".
            ValidationManager.SetRuleFor<double>(() => TimeOnOff, new RangeValidator<double>(0.01, 30.0), "TimeOnOffValueValueError", new List<string>(){
             0.01.ToString(),
             30.0.ToString(),
            });
            // IntegrationPeriod is an int, so RangeValidator<int> is used, and its string bounds
            // come out as "1" and "120" with no decimals.
            ValidationManager.SetRuleFor<int>(() => IntegrationPeriod, new RangeValidator<int>(1, 120), "HFIntegrationPeriodValueValueError", new List<string>(){
             1.ToString(),
             120.ToString(),
            });
        }
        #endregion


        #region private method

        /// <summary>
        /// Builds 25 pulse-unit choices with Values 0 to 24 in the order listed. The Values are
        /// literals, not casts of the PulseUnit members, so adding or reordering enum members needs
        /// a matching edit here. None comes last, with Value 24.
        /// </summary>
        private void AssignAvailablePulseUnit()
        {
            // Each call assigns a new list, so running the method again replaces the choices
            // instead of appending to them.
            AvailablePulseUnit = new List<EnumValue>();
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.PulseUnitstr + PulseUnit.Wh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.PulseUnitstr + PulseUnit.varh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = this.PulseUnitstr + PulseUnit.VAh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 3,
                EnumStringId = this.PulseUnitstr + PulseUnit.m3.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 4,
                EnumStringId = this.PulseUnitstr + PulseUnit.Nm3.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 5,
                EnumStringId = this.PulseUnitstr + PulseUnit.J.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 6,
                EnumStringId = this.PulseUnitstr + PulseUnit.Imp.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 7,
                EnumStringId = this.PulseUnitstr + PulseUnit.L.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 8,
                EnumStringId = this.PulseUnitstr + PulseUnit.CustomUnit.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 9,
                EnumStringId = this.PulseUnitstr + PulseUnit.kWh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 10,
                EnumStringId = this.PulseUnitstr + PulseUnit.kvarh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 11,
                EnumStringId = this.PulseUnitstr + PulseUnit.kVAh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 12,
                EnumStringId = this.PulseUnitstr + PulseUnit.km3.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 13,
                EnumStringId = this.PulseUnitstr + PulseUnit.kNm3.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 14,
                EnumStringId = this.PulseUnitstr + PulseUnit.kJ.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 15,
                EnumStringId = this.PulseUnitstr + PulseUnit.kImp.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 16,
                EnumStringId = this.PulseUnitstr + PulseUnit.kL.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 17,
                EnumStringId = this.PulseUnitstr + PulseUnit.MWh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 18,
                EnumStringId = this.PulseUnitstr + PulseUnit.Mvarh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 19,
                EnumStringId = this.PulseUnitstr + PulseUnit.MVAh.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 20,
                EnumStringId = this.PulseUnitstr + PulseUnit.Mm3.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 21,
                EnumStringId = this.PulseUnitstr + PulseUnit.MNm3.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 22,
                EnumStringId = this.PulseUnitstr + PulseUnit.MJ.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 23,
                EnumStringId = this.PulseUnitstr + PulseUnit.MImp.ToString(),
            });
            AvailablePulseUnit.Add(new EnumValue()
            {
                Value = 24,
                EnumStringId = this.PulseUnitstr + PulseUnit.None.ToString(),
            });
        }
        /// <summary>
        /// Offers NO and NC as Values 0 and 1, with keys "InputType_NO" and "InputType_NC".
        /// </summary>
        private void AssignAvailableInputType()
        {
            AvailableInputType = new List<EnumValue>();

            AvailableInputType.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.InputTypeStr + InputType.NO.ToString(),

            });
            AvailableInputType.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.InputTypeStr + InputType.NC.ToString(),

            });
        }
        /// <summary>
        /// Values jump from 0 to 3 to 9, so list index and Value differ: Breaker sits at index 2
        /// with Value 9. Look entries up by Value, not by position.
        /// </summary>
        private void AssignAvailableLogicalMode()
        {
            AvailableLogicalIOMode = new List<EnumValue>();

            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.ModeStr + LogicalIOFunction.None.ToString(),

            });
            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 3,
                EnumStringId = this.ModeStr + LogicalIOFunction.PulseMeter.ToString(),

            });
            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 9,
                EnumStringId = this.ModeStr + LogicalIOFunction.Breaker.ToString(),

            });
        }


        #endregion


    }
}
