/*
 * Extends the logical output with energy-pulse settings: a chosen B30EnergyLED source and a
 * kWhPulseWeight, each with its own list of choices, plus a larger set of output modes.
 * Construction runs the base constructor first, and its virtual calls already reach this class's
 * overrides of the output-mode and logical-mode builders. The constructor body then runs all three
 * builders again and adds the energy-pulse and pulse-weight lists. Because every builder assigns a
 * new list, the repeat calls replace the earlier lists rather than duplicating entries.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgLogicalNewA40Output : CfgLogicalIO10Output
    {
        /// <summary>
        /// These fields belong to this class alone and are separate from the same-named fields in
        /// CfgLogicalIO10Output. Field initializers set them before the base constructor runs, so
        /// the overrides it calls find them already filled.
        /// </summary>
        private string InputTypeStr = "InputType_";
        private string ModeStr = "LogicalIOMode_";
        private string EnergyPulseStr = "EnergyPulseUnits_";
        private string kWhPulseWeightStr = "kWhPulseWeight_";

        /// <summary>
        /// AssignAvailableOutputType is not overridden, so both constructors run the base version.
        /// The first three calls repeat work the base constructor already did through virtual
        /// dispatch.
        /// </summary>
        public CfgLogicalNewA40Output() : base()
        {
            AssignAvailableOutputType();
            AssignAvailableOutputMode();
            AssignAvailableLogicalMode();
            this.AssignAvailableEnergyPulse();
            this.AssignAvailablePulseWeight();
        }

        [DataMember]
        public B30EnergyLED EnergyPulse { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableEnergyPulse { get; set; }

        [DataMember]
        public kWhPulseWeight PulseWeight { get; set; }

        [DataMember]
        public IList<EnumValue> AvailablePulseWeight { get; set; }

        /// <summary>
        /// Matches the base class's single Name rule; the energy-pulse and pulse-weight settings
        /// get no rules, and each call replaces any earlier manager.
        /// </summary>
        public override void InitializeValidation()
        {
            // Validation rule Initialization.
            ValidationManager = new ValidationManager();

            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>(){
             1.ToString(),
             32.ToString(),
            });
        }

        /// <summary>
        /// Keeps State and Pulse at Values 0 and 1 as in the base list and adds TopSynchroReport at
        /// 2 and EnergyPulse at 3. Keys still use the "InputType_" prefix, for example
        /// "InputType_EnergyPulse".
        /// </summary>
        protected override void AssignAvailableOutputMode()
        {
            AvailableOutPutMode = new List<EnumValue>();

            AvailableOutPutMode.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.InputTypeStr + LogicalOutputMode.State.ToString(),

            });
            AvailableOutPutMode.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.InputTypeStr + LogicalOutputMode.Pulse.ToString(),

            });
            AvailableOutPutMode.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = this.InputTypeStr + LogicalOutputMode.TopSynchroReport.ToString(),

            });
            AvailableOutPutMode.Add(new EnumValue()
            {
                Value = 3,
                EnumStringId = this.InputTypeStr + LogicalOutputMode.EnergyPulse.ToString(),

            });
        }

        /// <summary>
        /// Produces the same two entries, None at 0 and OutputAlarmReport at 6, as the base
        /// version.
        /// </summary>
        protected override void AssignAvailableLogicalMode()
        {
            AvailableLogicalIOMode = new List<EnumValue>();

            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.ModeStr + LogicalIOFunction.None.ToString(),

            });
            AvailableLogicalIOMode.Add(new EnumValue()
            {
                Value = 6,
                EnumStringId = this.ModeStr + LogicalIOFunction.OutputAlarmReport.ToString(),

            });
        }

        /// <summary>
        /// Builds five energy sources at Values 0 to 4, keyed like
        /// "EnergyPulseUnits_PositiveActiveEnergy". It is called from this class's constructor, not
        /// from the base one, so the list exists only after the body here runs.
        /// </summary>
        protected virtual void AssignAvailableEnergyPulse()
        {
            AvailableEnergyPulse = new List<EnumValue>();
            AvailableEnergyPulse.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.EnergyPulseStr + B30EnergyLED.PositiveActiveEnergy.ToString(),
            });
            AvailableEnergyPulse.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.EnergyPulseStr + B30EnergyLED.NegativeActiveEnergy.ToString(),
            });
            AvailableEnergyPulse.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = this.EnergyPulseStr + B30EnergyLED.PositiveReactiveEnergy.ToString(),
            });
            AvailableEnergyPulse.Add(new EnumValue()
            {
                Value = 3,
                EnumStringId = this.EnergyPulseStr + B30EnergyLED.NegativeReactiveEnergy.ToString(),
            });
            AvailableEnergyPulse.Add(new EnumValue()
            {
                Value = 4,
                EnumStringId = this.EnergyPulseStr + B30EnergyLED.ApparentEnergy.ToString(),
            });
        }

        /// <summary>
        /// Builds five weights at Values 0 to 4 in the order listed; Value 2, for example, gets the
        /// key "kWhPulseWeight_kWh".
        /// </summary>
        protected virtual void AssignAvailablePulseWeight()
        {
            AvailablePulseWeight = new List<EnumValue>();
            AvailablePulseWeight.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = this.kWhPulseWeightStr + kWhPulseWeight.hundredthkWh.ToString(),
            });
            AvailablePulseWeight.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = this.kWhPulseWeightStr + kWhPulseWeight.tenthkWh.ToString(),
            });
            AvailablePulseWeight.Add(new EnumValue()
            {
                Value = 2,
                EnumStringId = this.kWhPulseWeightStr + kWhPulseWeight.kWh.ToString(),
            });
            AvailablePulseWeight.Add(new EnumValue()
            {
                Value = 3,
                EnumStringId = this.kWhPulseWeightStr + kWhPulseWeight.tenkWh.ToString(),
            });
            AvailablePulseWeight.Add(new EnumValue()
            {
                Value = 4,
                EnumStringId = this.kWhPulseWeightStr + kWhPulseWeight.hundredkWh.ToString(),
            });
        }


    }
}
