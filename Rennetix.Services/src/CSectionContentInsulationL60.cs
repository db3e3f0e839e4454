/*
 * Holds the insulation-monitoring section of a device configuration as a serializable data
 * contract. Most settings come as a pair: a property with the selected enum value, and an
 * Available list of EnumValue choices. The constructor fills every such list by calling each
 * Assign method once. Each choice pairs the enum's integer with a string id made of a prefix
 * constant and the enum member name. InitializeValidation keeps the base rules and adds range
 * rules for the three free numeric settings. Value, DefaultUnit and ToFormattedString all yield an
 * empty string.
 */
namespace Rennetix.Services
{
    using Setup;
    using Ixvetia.Validation;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;

    [DataContract]
    public class CSectionContentInsulationL60 : CCfgSectionContentBase, ICfgSectionContentInsulation
    {
        /// <summary>
        /// Each prefix is joined to an enum member's ToString() to form EnumStringId, so
        /// InsulationProfile.Custom becomes "InsulationProfile_Custom". Renaming an enum member
        /// therefore changes the id that is stored and looked up.
        /// </summary>
        protected const string InsulationProfileStr = "InsulationProfile_";
        protected const string IMDInjectionVoltageStr = "IMDInjectionVoltage_";
        protected const string LCICurrentLimitationStr = "LCICurrentLimitation_";
        protected const string IMDMaxCfStr = "IMDMaxCf_";
        protected const string IMDFilteringStr = "IMDFiltering_";
        protected const string IMDNoiseStr = "IMDNoise_";
        protected const string IMDLCIModeStr = "IMDLCIMode_";
        protected const string IMDLCIInputCommandStr = "IMDLCIInputCommand_";
        protected const string IMDLCIOutputReportStr = "IMDLCIOutputReport_";
        protected const string LCIInjectionPeriodStr = "LCIInjectionPeriod_";
        protected const string LCICartographyActivationStr = "LCICartographyActivation_";
        protected const string MTestInputCommandStr = "MTestInputCommand_";
        protected const string ManualTestRelayStateStr = "ManualTestRelayState_";
        protected const string YesNoStatusStr = "YesNoStatus_";

        /// <summary>
        /// Every Available list is built here, so a fresh instance never holds a null list.
        /// Overrides of the virtual Assign methods run from this constructor, before any derived
        /// constructor body. A serializer that skips constructors, as DataContractSerializer does,
        /// leaves the lists as the serialized data has them.
        /// </summary>
        public CSectionContentInsulationL60()
        {
            AssignAvailableInsulationProfile();
            AssignAvailableIMDInjectionVoltage();
            AssignAvailableLCICurrentLimitation();
            AssignAvailableIMDMaxCf();
            AssignAvailableIMDFiltering();
            AssignAvailableIMDNoise();
            AssignAvailableIMDPeriodMode();
            AssignAvailableIMDInputCommand();
            AssignAvailableIMDOutputReport();
            AssignAvailableLCIInjectionPeriod();
            AssignAvailableLCIInputCommand();
            AssignAvailableLCIOutputReport();
            AssignAvailableLCICartographyActivation();
            AssignAvailableInjectionMode();
            AssignAvailableManualTestInput();
            AssignAvailableManualTestRelayState();
            AssignAvailableIMDHRGNetwork();
        }

        #region Common

        /// <summary>
        /// Profile holds the chosen value, and AvailableInsulationProfile lists the values offered
        /// for it. Nothing in this class checks that the chosen value is one of the listed ones.
        /// </summary>
        [DataMember]
        public InsulationProfile Profile { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableInsulationProfile { get; set; }
        /// <summary>
        /// InjectionMode and IMDPeriodMode share the IMDLCIMode enum. Their lists are built from
        /// the same two members with the same prefix, but as separate list objects.
        /// </summary>
        [DataMember]
        public IMDLCIMode InjectionMode { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableInjectionMode { get; set; }
        /// <summary>
        /// Uses the same Inputs enum as the IMD and LCI input commands. Its list uses the
        /// MTestInputCommandStr prefix, so its string ids differ from theirs.
        /// </summary>
        [DataMember]
        public Inputs ManualTestInput { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableManualTestInput { get; set; }
        [DataMember]
        public ManualTestRelayState ManualTestRelayState { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableManualTestRelayState { get; set; }

        /// <summary>
        /// Assigns a new list instead of appending, so calling it again never duplicates entries.
        /// Entries keep the order they are added here: Custom, Distribution, ControlCircuit,
        /// PhotoVoltaic. Being virtual, a derived class can offer a different set of profiles.
        /// </summary>
        public virtual void AssignAvailableInsulationProfile()
        {
            AvailableInsulationProfile = new List<EnumValue>();
            AvailableInsulationProfile.Add(new EnumValue() { Value = (int)(InsulationProfile.Custom), EnumStringId = InsulationProfileStr + InsulationProfile.Custom.ToString() });
            AvailableInsulationProfile.Add(new EnumValue() { Value = (int)InsulationProfile.Distribution, EnumStringId = InsulationProfileStr + InsulationProfile.Distribution.ToString() });
            AvailableInsulationProfile.Add(new EnumValue() { Value = (int)(InsulationProfile.ControlCircuit), EnumStringId = InsulationProfileStr + InsulationProfile.ControlCircuit.ToString() });
            AvailableInsulationProfile.Add(new EnumValue() { Value = (int)(InsulationProfile.PhotoVoltaic), EnumStringId = InsulationProfileStr + InsulationProfile.PhotoVoltaic.ToString() });
        }

        #endregion

        #region IMD ONLY 

        [DataMember]
        public IMDInjectionVoltage IMDInjectionVoltage { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDInjectionVoltage { get; set; }
        [DataMember]
        public IMDMaxCf IMDMaxCf { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDMaxCf { get; set; }
        [DataMember]
        public IMDFiltering IMDFiltering { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDFiltering { get; set; }
        [DataMember]
        public IMDNoise IMDNoise { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDNoise { get; set; }
        [DataMember]
        public IMDLCIMode IMDPeriodMode { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDPeriodMode { get; set; }
        /// <summary>
        /// Free integer with no choice list. InitializeValidation limits it to the range 1 to 60.
        /// </summary>
        [DataMember]
        public int IMDPeriodValue { get; set; }
        [DataMember]
        public Inputs IMDInputCommand { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDInputCommand { get; set; }
        [DataMember]
        public Outputs IMDOutputReport { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDOutputReport { get; set; }
        [DataMember]
        public HRGNetworkStatus IMDHRGNetwork { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableIMDHRGNetwork { get; set; }
        /// <summary>
        /// Free double checked by InitializeValidation against the range 100 to 500000.
        /// </summary>
        [DataMember]
        public double IMDHRGNetworkResistance { get; set; }
        [DataMember]
        public LCICurrentLimitation LCICurrentLimitation { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLCICurrentLimitation { get; set; }
        [DataMember]
        public LCIInjectionPeriod LCIInjectionPeriod { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLCIInjectionPeriod { get; set; }
        [DataMember]
        public Inputs LCIInputCommand { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLCIInputCommand { get; set; }
        [DataMember]
        public Outputs LCIOutputReport { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLCIOutputReport { get; set; }
        [DataMember]
        public LCICartographyActivation LCICartographyActivation { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLCICartographyActivation { get; set; }
        /// <summary>
        /// Free integer limited to the range 1 to 24 by InitializeValidation.
        /// </summary>
        [DataMember]
        public int LCICartographyPeriodValue { get; set; }
        /// <summary>
        /// MtxCoeff and GoertzelCoeff have no choice list and no range rule in this class, so any
        /// int is kept and serialized as is.
        /// </summary>
        [DataMember]
        public int MtxCoeff { get; set; }
        [DataMember]
        public int GoertzelCoeff { get; set; }

        /// <summary>
        /// Offers three choices in the order V25, V75, V120. The method is virtual, so a derived
        /// class can narrow or widen them.
        /// </summary>
        public virtual void AssignAvailableIMDInjectionVoltage()
        {
            AvailableIMDInjectionVoltage = new List<EnumValue>();
            AvailableIMDInjectionVoltage.Add(new EnumValue() { Value = (int)(IMDInjectionVoltage.V25), EnumStringId = IMDInjectionVoltageStr + IMDInjectionVoltage.V25.ToString() });
            AvailableIMDInjectionVoltage.Add(new EnumValue() { Value = (int)(IMDInjectionVoltage.V75), EnumStringId = IMDInjectionVoltageStr + IMDInjectionVoltage.V75.ToString() });
            AvailableIMDInjectionVoltage.Add(new EnumValue() { Value = (int)(IMDInjectionVoltage.V120), EnumStringId = IMDInjectionVoltageStr + IMDInjectionVoltage.V120.ToString() });
        }
        /// <summary>
        /// Offers four choices, from mA1 to mA25, in the order added.
        /// </summary>
        public virtual void AssignAvailableLCICurrentLimitation()
        {
            AvailableLCICurrentLimitation = new List<EnumValue>();
            AvailableLCICurrentLimitation.Add(new EnumValue() { Value = (int)(LCICurrentLimitation.mA1), EnumStringId = LCICurrentLimitationStr + LCICurrentLimitation.mA1.ToString() });
            AvailableLCICurrentLimitation.Add(new EnumValue() { Value = (int)(LCICurrentLimitation.mA3dot5), EnumStringId = LCICurrentLimitationStr + LCICurrentLimitation.mA3dot5.ToString() });
            AvailableLCICurrentLimitation.Add(new EnumValue() { Value = (int)(LCICurrentLimitation.mA10), EnumStringId = LCICurrentLimitationStr + LCICurrentLimitation.mA10.ToString() });
            AvailableLCICurrentLimitation.Add(new EnumValue() { Value = (int)(LCICurrentLimitation.mA25), EnumStringId = LCICurrentLimitationStr + LCICurrentLimitation.mA25.ToString() });
        }
        public virtual void AssignAvailableIMDMaxCf()
        {
            AvailableIMDMaxCf = new List<EnumValue>();
            // The member names start with "µ", so the ids carry that character too, for example
            // "IMDMaxCf_µF10".
            AvailableIMDMaxCf.Add(new EnumValue() { Value = (int)(IMDMaxCf.µF10), EnumStringId = IMDMaxCfStr + IMDMaxCf.µF10.ToString() });
            AvailableIMDMaxCf.Add(new EnumValue() { Value = (int)(IMDMaxCf.µF150), EnumStringId = IMDMaxCfStr + IMDMaxCf.µF150.ToString() });
            AvailableIMDMaxCf.Add(new EnumValue() { Value = (int)(IMDMaxCf.µF300), EnumStringId = IMDMaxCfStr + IMDMaxCf.µF300.ToString() });
            AvailableIMDMaxCf.Add(new EnumValue() { Value = (int)(IMDMaxCf.µF1000), EnumStringId = IMDMaxCfStr + IMDMaxCf.µF1000.ToString() });
        }
        public virtual void AssignAvailableIMDFiltering()
        {
            AvailableIMDFiltering = new List<EnumValue>();
            AvailableIMDFiltering.Add(new EnumValue() { Value = (int)(IMDFiltering.low), EnumStringId = IMDFilteringStr + IMDFiltering.low.ToString() });
            AvailableIMDFiltering.Add(new EnumValue() { Value = (int)(IMDFiltering.high), EnumStringId = IMDFilteringStr + IMDFiltering.high.ToString() });
        }

        /// <summary>
        /// Unlike the virtual Assign methods, this one and the others without virtual cannot be
        /// overridden. Their lists stay as built here unless the property is set directly.
        /// </summary>
        public void AssignAvailableIMDNoise()
        {
            AvailableIMDNoise = new List<EnumValue>();
            AvailableIMDNoise.Add(new EnumValue() { Value = (int)(IMDNoise.normal), EnumStringId = IMDNoiseStr + IMDNoise.normal.ToString() });
            AvailableIMDNoise.Add(new EnumValue() { Value = (int)(IMDNoise.high), EnumStringId = IMDNoiseStr + IMDNoise.high.ToString() });
        }

        /// <summary>
        /// Builds the same two entries as AssignAvailableInjectionMode but in a separate list.
        /// Changing one list leaves the other untouched.
        /// </summary>
        public void AssignAvailableIMDPeriodMode()
        {
            AvailableIMDPeriodMode = new List<EnumValue>();
            AvailableIMDPeriodMode.Add(new EnumValue() { Value = (int)(IMDLCIMode.auto), EnumStringId = IMDLCIModeStr + IMDLCIMode.auto.ToString() });
            AvailableIMDPeriodMode.Add(new EnumValue() { Value = (int)(IMDLCIMode.manual), EnumStringId = IMDLCIModeStr + IMDLCIMode.manual.ToString() });
        }



        /// <summary>
        /// The base rules are registered first, then three range rules are added. Each rule names
        /// its property through a lambda and has a message key. It also carries the bounds as
        /// strings, for use as message arguments.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // For example, IMDPeriodValue 0 or 61 lies outside the range 1 to 60. It then fails
            // with the key "DirisDeviceIMDPeriodValueRangeValidation" and the arguments "1" and
            // "60".
            ValidationManager.SetRuleFor<int>(() => this.IMDPeriodValue,
                                                  new RangeValidator<int>(1, 60),
                                                  "DirisDeviceIMDPeriodValueRangeValidation", new List<string> { 1.ToString(), 60.ToString() });

            // Any LCICartographyPeriodValue outside the range 1 to 24, for instance 25, fails this
            // rule.
            ValidationManager.SetRuleFor<int>(() => this.LCICartographyPeriodValue,
                                                  new RangeValidator<int>(1, 24),
                                                  "DirisDeviceLCICartographyPeriodValueRangeValidation", new List<string> { 1.ToString(), 24.ToString() });
            // The int literals 100 and 500000 convert to double for RangeValidator<double>. The
            // message arguments come from the int literals, so they read "100" and "500000".
            ValidationManager.SetRuleFor<double>(() => this.IMDHRGNetworkResistance,
                                                 new RangeValidator<double>(100, 500000),
                                                 "DirisDeviceIMDHRGResistanceValueRangeValidation", new List<string> { 100.ToString(), 500000.ToString() });
        }

        /// <summary>
        /// Five entries: Input1 to Input4, then NotUsed last. The string ids share the
        /// IMDLCIInputCommandStr prefix with the LCI input list.
        /// </summary>
        public void AssignAvailableIMDInputCommand()
        {
            AvailableIMDInputCommand = new List<EnumValue>();
            AvailableIMDInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input1), EnumStringId = IMDLCIInputCommandStr + Inputs.Input1.ToString() });
            AvailableIMDInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input2), EnumStringId = IMDLCIInputCommandStr + Inputs.Input2.ToString() });
            AvailableIMDInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input3), EnumStringId = IMDLCIInputCommandStr + Inputs.Input3.ToString() });
            AvailableIMDInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input4), EnumStringId = IMDLCIInputCommandStr + Inputs.Input4.ToString() });
            AvailableIMDInputCommand.Add(new EnumValue() { Value = (int)(Inputs.NotUsed), EnumStringId = IMDLCIInputCommandStr + Inputs.NotUsed.ToString() });
        }
        public void AssignAvailableIMDOutputReport()
        {
            AvailableIMDOutputReport = new List<EnumValue>();
            AvailableIMDOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output1), EnumStringId = IMDLCIOutputReportStr + Outputs.Output1.ToString() });
            AvailableIMDOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output2), EnumStringId = IMDLCIOutputReportStr + Outputs.Output2.ToString() });
            AvailableIMDOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output3), EnumStringId = IMDLCIOutputReportStr + Outputs.Output3.ToString() });
            AvailableIMDOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output4), EnumStringId = IMDLCIOutputReportStr + Outputs.Output4.ToString() });
            AvailableIMDOutputReport.Add(new EnumValue() { Value = (int)(Outputs.NotUsed), EnumStringId = IMDLCIOutputReportStr + Outputs.NotUsed.ToString() });
        }
        /// <summary>
        /// Entries are added in the order normal, slow, fast, which is the order the list presents.
        /// </summary>
        public virtual void AssignAvailableLCIInjectionPeriod()
        {
            AvailableLCIInjectionPeriod = new List<EnumValue>();
            AvailableLCIInjectionPeriod.Add(new EnumValue() { Value = (int)(LCIInjectionPeriod.normal), EnumStringId = LCIInjectionPeriodStr + LCIInjectionPeriod.normal.ToString() });
            AvailableLCIInjectionPeriod.Add(new EnumValue() { Value = (int)(LCIInjectionPeriod.slow), EnumStringId = LCIInjectionPeriodStr + LCIInjectionPeriod.slow.ToString() });
            AvailableLCIInjectionPeriod.Add(new EnumValue() { Value = (int)(LCIInjectionPeriod.fast), EnumStringId = LCIInjectionPeriodStr + LCIInjectionPeriod.fast.ToString() });
        }
        /// <summary>
        /// Same members and prefix as AssignAvailableIMDInputCommand, giving identical ids in a
        /// separate list. This one is virtual, whereas the IMD method is not.
        /// </summary>
        public virtual void AssignAvailableLCIInputCommand()
        {
            AvailableLCIInputCommand = new List<EnumValue>();
            AvailableLCIInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input1), EnumStringId = IMDLCIInputCommandStr + Inputs.Input1.ToString() });
            AvailableLCIInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input2), EnumStringId = IMDLCIInputCommandStr + Inputs.Input2.ToString() });
            AvailableLCIInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input3), EnumStringId = IMDLCIInputCommandStr + Inputs.Input3.ToString() });
            AvailableLCIInputCommand.Add(new EnumValue() { Value = (int)(Inputs.Input4), EnumStringId = IMDLCIInputCommandStr + Inputs.Input4.ToString() });
            AvailableLCIInputCommand.Add(new EnumValue() { Value = (int)(Inputs.NotUsed), EnumStringId = IMDLCIInputCommandStr + Inputs.NotUsed.ToString() });
        }
        public virtual void AssignAvailableLCIOutputReport()
        {
            AvailableLCIOutputReport = new List<EnumValue>();
            AvailableLCIOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output1), EnumStringId = IMDLCIOutputReportStr + Outputs.Output1.ToString() });
            AvailableLCIOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output2), EnumStringId = IMDLCIOutputReportStr + Outputs.Output2.ToString() });
            AvailableLCIOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output3), EnumStringId = IMDLCIOutputReportStr + Outputs.Output3.ToString() });
            AvailableLCIOutputReport.Add(new EnumValue() { Value = (int)(Outputs.Output4), EnumStringId = IMDLCIOutputReportStr + Outputs.Output4.ToString() });
            AvailableLCIOutputReport.Add(new EnumValue() { Value = (int)(Outputs.NotUsed), EnumStringId = IMDLCIOutputReportStr + Outputs.NotUsed.ToString() });
        }
        /// <summary>
        /// Two entries, Disable then Enable, with ids such as "LCICartographyActivation_Enable".
        /// </summary>
        public void AssignAvailableLCICartographyActivation()
        {
            AvailableLCICartographyActivation = new List<EnumValue>();
            AvailableLCICartographyActivation.Add(new EnumValue() { Value = (int)(LCICartographyActivation.Disable), EnumStringId = LCICartographyActivationStr + LCICartographyActivation.Disable.ToString() });
            AvailableLCICartographyActivation.Add(new EnumValue() { Value = (int)(LCICartographyActivation.Enable), EnumStringId = LCICartographyActivationStr + LCICartographyActivation.Enable.ToString() });
        }
        public void AssignAvailableInjectionMode()
        {
            AvailableInjectionMode = new List<EnumValue>();
            AvailableInjectionMode.Add(new EnumValue() { Value = (int)(IMDLCIMode.auto), EnumStringId = IMDLCIModeStr + IMDLCIMode.auto.ToString() });
            AvailableInjectionMode.Add(new EnumValue() { Value = (int)(IMDLCIMode.manual), EnumStringId = IMDLCIModeStr + IMDLCIMode.manual.ToString() });
        }
        /// <summary>
        /// Same five Inputs members as the IMD and LCI input lists. The MTestInputCommandStr prefix
        /// gives ids such as "MTestInputCommand_Input1" rather than "IMDLCIInputCommand_Input1".
        /// </summary>
        public void AssignAvailableManualTestInput()
        {
            AvailableManualTestInput = new List<EnumValue>();
            AvailableManualTestInput.Add(new EnumValue() { Value = (int)(Inputs.Input1), EnumStringId = MTestInputCommandStr + Inputs.Input1.ToString() });
            AvailableManualTestInput.Add(new EnumValue() { Value = (int)(Inputs.Input2), EnumStringId = MTestInputCommandStr + Inputs.Input2.ToString() });
            AvailableManualTestInput.Add(new EnumValue() { Value = (int)(Inputs.Input3), EnumStringId = MTestInputCommandStr + Inputs.Input3.ToString() });
            AvailableManualTestInput.Add(new EnumValue() { Value = (int)(Inputs.Input4), EnumStringId = MTestInputCommandStr + Inputs.Input4.ToString() });
            AvailableManualTestInput.Add(new EnumValue() { Value = (int)(Inputs.NotUsed), EnumStringId = MTestInputCommandStr + Inputs.NotUsed.ToString() });
        }
        /// <summary>
        /// Two entries, active then inhibited, with the ManualTestRelayStateStr prefix.
        /// </summary>
        public void AssignAvailableManualTestRelayState()
        {
            AvailableManualTestRelayState = new List<EnumValue>();
            AvailableManualTestRelayState.Add(new EnumValue() { Value = (int)(ManualTestRelayState.active), EnumStringId = ManualTestRelayStateStr + ManualTestRelayState.active.ToString() });
            AvailableManualTestRelayState.Add(new EnumValue() { Value = (int)(ManualTestRelayState.inhibited), EnumStringId = ManualTestRelayStateStr + ManualTestRelayState.inhibited.ToString() });
        }

        /// <summary>
        /// Uses the shared YesNoStatusStr prefix rather than one tied to this setting, so the ids
        /// are "YesNoStatus_No" and "YesNoStatus_Yes".
        /// </summary>
        public void AssignAvailableIMDHRGNetwork()
        {
            AvailableIMDHRGNetwork = new List<EnumValue>();
            AvailableIMDHRGNetwork.Add(new EnumValue() { Value = (int)HRGNetworkStatus.No, EnumStringId = YesNoStatusStr + HRGNetworkStatus.No.ToString() });
            AvailableIMDHRGNetwork.Add(new EnumValue() { Value = (int)HRGNetworkStatus.Yes, EnumStringId = YesNoStatusStr + HRGNetworkStatus.Yes.ToString() });
        }
        #endregion

        /// <summary>
        /// Always an empty string. ToString with a format provider on a string returns the same
        /// string, so the culture has no effect.
        /// </summary>
        public override string Value
        {
            get
            {
                string valueString = string.Empty;
                return valueString.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// No unit applies to this section, so the unit is empty.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ignores both format and provider and returns Value, so the result is always empty.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
