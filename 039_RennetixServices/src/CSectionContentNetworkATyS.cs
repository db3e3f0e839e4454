/*
 * Holds the network settings section of a switch configuration: the selected value of each
 * setting, and beside each one a list of allowed choices as EnumValue pairs. Each pair has an
 * integer enum value and a string id built from a prefix constant plus the enum member name. The
 * constructor fills every choice list through its Assign method. Setting SourceApplication
 * rebuilds the source-priority choices, so that list depends on the current application.
 * InitializeValidation must be called before any validation, since it creates the
 * ValidationManager and its range rule for CTRatioPrimary. The IValue members report an empty
 * value with no unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// SectionContentNetwork management class
    /// </summary>
    [DataContract()]
    public class CSectionContentNetworkATyS : CCfgSectionContentBase,
        Rennetix.Services.Setup.ICfgSectionContentNetwork, ICfgSectionNetwork
    {
        /// <summary>
        /// Declared outside the Members region and without DataMember, but it is still serialized
        /// through the SourceApplication property. It holds the enum's default value until the
        /// constructor's last line.
        /// </summary>
        SwitchSourceApplication sourceApplication;

        #region Members
        /// <summary>
        /// Each prefix is joined to an enum member name to form an EnumStringId, e.g. SwitchFNomStr
        /// + "Hz50" gives "SwitchFNom_Hz50". They are protected so derived sections build ids the
        /// same way.
        /// </summary>
        protected const string NetworkTypeStr = "NetworkType_";
        protected const string SwitchFNomStr = "SwitchFNom_";
        protected const string SwitchNeutralStr = "SwitchNeutral_";
        protected const string SwitchPhaseRotationStr = "SwitchPhaseRotation_";
        protected const string SwitchSourceApplicationStr = "SwitchSourceApplication_";
        protected const string CTSecondaryStr = "CTSecondary_";
        protected const string SwitchInvertSourceStr = "SwitchInvertSource_";
        protected const string SwitchManualRetransferStr = "SwitchManualRetransfer_";
        protected const string SwitchPriorityStr = "SwitchPriority_";
        protected const string SwitchTestOnLoadPriorityStr = "SwitchTestOnLoadPriority_";
        protected const string SwitchExternalOnLoadPriorityStr = "SwitchExternalOnLoadPriority_";
        protected const string SwitchBacklightStr = "SwitchBacklight_";
        /// <summary>
        /// Stays null until InitializeValidation or the ValidationManager setter assigns it. It has
        /// no DataMember, so it is not part of the serialized contract.
        /// </summary>
        private ValidationManager parentValidationManager;  
        private NetworkType networkType;
        /// <summary>
        /// A plain integer with no rule in InitializeValidation, so any int is kept.
        /// </summary>
        private int nominalVoltage;
        private SwitchFNom nominalFrequency;
        private SwitchNeutral neutralDetection;
        private SwitchPhaseRotation phaseRotation;
        /// <summary>
        /// The only field with a validation rule: 1 to 4000, enforced through the manager that
        /// InitializeValidation builds, not by the property setter.
        /// </summary>
        private int ctRatioPrimary;
        private CTSecondary ctRatioSecondary;
        private SwitchInvertSource source1Set;
        private SwitchManualRetransfer manualRetransfer;
        private SwitchPriority sourcePriority;
        private SwitchTestOnLoadPriority testOnLoadPriority;
        private SwitchExternalOnLoadPriority externalOnLoadPriority;
        private SwitchBacklight lcdControllerBacklight;
        /// <summary>
        /// Each list is replaced wholesale by its Assign method, never edited in place, so a caller
        /// holding an old reference keeps the old contents.
        /// </summary>
        private IList<EnumValue> availableNetworkType;
        private IList<EnumValue> availableNominalFrequency;
        private IList<EnumValue> availableNeutralDetection;
        private IList<EnumValue> availablePhaseRotation;
        private IList<EnumValue> availableSourceApplication;
        private IList<EnumValue> availableCTSecondary;
        /// <summary>
        /// Backs AvailableSource1Set despite its different name.
        /// </summary>
        private IList<EnumValue> availableSourceInverted;
        private IList<EnumValue> availableManualRetransfer;
        private IList<EnumValue> availableTestOnLoadPriority;
        private IList<EnumValue> availableSourcePriority;
        private IList<EnumValue> availableExternalOnLoadPriority;
        private IList<EnumValue> availableBacklight;
        #endregion

        #region Constructors
        /// <summary>
        /// Each Assign method writes only its own list, so the order of these calls does not matter
        /// except for the ones below. AssignAvailableNetworkType is virtual, so a derived class's
        /// override runs here.
        /// </summary>
        public CSectionContentNetworkATyS()
        {
            AssignAvailableCTRatioSecondary();
            AssignAvailableExternalOnLoadPriority();
            AssignAvailableLCDControllerBacklight();
            AssignAvailableManualRetransfer();
            AssignAvailableNetworkType();
            AssignAvailableNeutralDetection();
            AssignAvailableNominalFrequency();
            AssignAvailablePhaseRotation();
            AssignAvailableSource1Set();
            AssignAvailableSourceApplication();
            // The source-priority list depends on SourceApplication, which at this point still
            // holds the field's default enum value.
            AssignAvailableSourcePriority();
            AssignAvailableTestOnLoadPriority();
            // Writing the field rather than the property does not rebuild the source-priority
            // list; that list was built above from the default value.
            this.sourceApplication = SwitchSourceApplication.Main_Main;
        }
        #endregion

        #region IValue

        /// <summary>
        /// Always yields an empty string; ToString with a culture on a string returns that same
        /// string.
        /// </summary>
        public override string Value
        {
            get
            {
                String valueInt = string.Empty;
                return valueInt.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores both format and provider and returns Value, so the result is always the empty
        /// string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// An empty unit: this section has no single measured value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return "";
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gives access to the manager that InitializeValidation creates; it may be replaced from
        /// outside, and reads null before either has happened.
        /// </summary>
        public Ixvetia.Validation.ValidationManager ValidationManager
        {
            get { return parentValidationManager; }
            set { this.parentValidationManager = value; }
        }

        #region Network tab
        /// <summary>
        /// The NetworkType instance
        /// </summary>
        [DataMember]
        public NetworkType NetworkType
        {
            get { return networkType; }
            set { this.networkType = value; }
        }
        /// <summary>
        /// The NominalVolatge or nominalVoltage
        /// </summary>
        [DataMember]
        public int NominalVolatge
        {
            // The serialized member name defaults to the property name as written, so renaming
            // NominalVolatge changes the data contract.
            get { return nominalVoltage; }
            set { this.nominalVoltage = value; }
        }
        /// <summary>
        /// The NominalFrequency instance
        /// </summary>
        [DataMember]
        public SwitchFNom NominalFrequency
        {
            get { return nominalFrequency; }
            set { this.nominalFrequency = value; }
        }
        /// <summary>
        /// The NeutralDetection instance
        /// </summary>
        [DataMember]
        public SwitchNeutral NeutralDetection
        {
            get { return neutralDetection; }
            set { this.neutralDetection = value; }
        }
        /// <summary>
        /// The PhaseRotation instance
        /// </summary>
        [DataMember]
        public SwitchPhaseRotation PhaseRotation
        {
            get { return phaseRotation; }
            set { this.phaseRotation = value; }
        }
        /// <summary>
        /// The SourceApplication instance
        /// </summary>
        [DataMember]
        public SwitchSourceApplication SourceApplication
        {
            get { return sourceApplication; }
            // Every assignment, including one with the same value, rebuilds
            // AvailableSourcePriority.
            set
            {
                sourceApplication = value;
                // Only the choice list is refreshed; SourcePriority keeps its old value. Moving
                // from Main_Main to Main_Gen leaves a list holding only Source1 while
                // SourcePriority may still be Network or Source2.
                AssignAvailableSourcePriority();
            }
        }
        /// <summary>
        /// The CTRatio or CTRatioPrimary
        /// </summary>
        [DataMember]
        public int CTRatioPrimary
        {
            // Accepts any int; the 1 to 4000 limit is checked only by the validation rule.
            get { return ctRatioPrimary; }
            set { this.ctRatioPrimary = value; }
        }
        /// <summary>
        /// The CTRatioSecondary instance
        /// </summary>
        [DataMember]
        public CTSecondary CTRatioSecondary
        {
            get { return ctRatioSecondary; }
            // Holds a CTSecondary value whose choices are OneA and FiveA.
            set { this.ctRatioSecondary = value; }
        }
        /// <summary>
        /// The Source1Set instance
        /// </summary>
        [DataMember]
        public SwitchInvertSource Source1Set
        {
            get { return source1Set; }
            set { this.source1Set = value; }
        }
        /// <summary>
        /// The ManualRetransfer instance
        /// </summary>
        [DataMember]
        public SwitchManualRetransfer ManualRetransfer
        {
            get { return manualRetransfer; }
            set { this.manualRetransfer = value; }
        }
        /// <summary>
        /// The SourcePriority instance
        /// </summary>
        [DataMember]
        public SwitchPriority SourcePriority
        {
            // Its valid choices depend on SourceApplication; see AssignAvailableSourcePriority.
            get { return sourcePriority; }
            set { this.sourcePriority = value; }
        }
        /// <summary>
        /// The TestOnLoadPriority instance
        /// </summary>
        [DataMember]
        public SwitchTestOnLoadPriority TestOnLoadPriority
        {
            get { return testOnLoadPriority; }
            set { this.testOnLoadPriority = value; }
        }
        /// <summary>
        /// The ExternalOnLoadPriority instance
        /// </summary>
        [DataMember]
        public SwitchExternalOnLoadPriority ExternalOnLoadPriority
        {
            get { return externalOnLoadPriority; }
            set { this.externalOnLoadPriority = value; }
        }
        /// <summary>
        /// The LCDControllerBacklight instance
        /// </summary>
        [DataMember]
        public SwitchBacklight LCDControllerBacklight
        {
            get { return lcdControllerBacklight; }
            set { this.lcdControllerBacklight = value; }
        }
        #endregion

        #region Available networdTypes
        /// <summary>
        /// List of available NetworkType's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableNetworkType
        {
            // The setter lets a caller, or a derived class's override, replace the list built by
            // the constructor.
            get { return availableNetworkType; }
            set { this.availableNetworkType = value; }
        }
        /// <summary>
        /// List of available NominalFrequency's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableNominalFrequency
        {
            get { return availableNominalFrequency; }
            set { this.availableNominalFrequency = value; }
        }
        /// <summary>
        /// List of available NeutralDetection's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableNeutralDetection
        {
            get { return availableNeutralDetection; }
            set { this.availableNeutralDetection = value; }
        }
        /// <summary>
        /// List of available PhaseRotation's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailablePhaseRotation
        {
            get { return availablePhaseRotation; }
            set { this.availablePhaseRotation = value; }
        }
        /// <summary>
        /// List of available SourceApplication's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSourceApplication
        {
            get { return availableSourceApplication; }
            set { this.availableSourceApplication = value; }
        }
        /// <summary>
        /// List of available CTSecondaries's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableCTRatioSecondary
        {
            // Backed by availableCTSecondary; the property and field names differ.
            get { return availableCTSecondary; }
            set { this.availableCTSecondary = value; }
        }
        /// <summary>
        /// List of available Source1Sets's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSource1Set
        {
            // Property and field names differ: AvailableSource1Set reads and writes
            // availableSourceInverted.
            get { return availableSourceInverted; }
            set { this.availableSourceInverted = value; }
        }
        /// <summary>
        /// List of available ManualRetransfers's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableManualRetransfer
        {
            get { return availableManualRetransfer; }
            set { this.availableManualRetransfer = value; }
        }
        /// <summary>
        /// List of available TestOnLoadPriorities's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableTestOnLoadPriority
        {
            get { return availableTestOnLoadPriority; }
            set { this.availableTestOnLoadPriority = value; }
        }
        /// <summary>
        /// List of available SourcePriorities's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSourcePriority
        {
            // Rebuilt on every SourceApplication assignment, so a list set here is overwritten by
            // the next one.
            get { return availableSourcePriority; }
            set { this.availableSourcePriority = value; }
        }
        /// <summary>
        /// List of available ExternalOnLoadPriorities's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableExternalOnLoadPriority
        {
            get { return availableExternalOnLoadPriority; }
            set { this.availableExternalOnLoadPriority = value; }
        }
        /// <summary>
        /// List of available LCDControllerBacklights's
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLCDControllerBacklight
        {
            get { return availableBacklight; }
            set { this.availableBacklight = value; }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Virtual so a derived section can offer fewer types; the base offers all nine in the
        /// order listed, each id e.g. "NetworkType_OneBL".
        /// </summary>
        public virtual void AssignAvailableNetworkType()
        {
            AvailableNetworkType = new List<EnumValue>
            {
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.OneBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.OneBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.TwoNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.TwoNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.TwoBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.TwoBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.ThreeNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.ThreeNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.ThreeBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.ThreeBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourOneNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourOneNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourTwoNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourTwoNBL.ToString()},
            };
        }

        /// <summary>
        /// Two choices, Hz50 and Hz60, with ids "SwitchFNom_Hz50" and "SwitchFNom_Hz60".
        /// </summary>
        public void AssignAvailableNominalFrequency()
        {
            AvailableNominalFrequency = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchFNom.Hz50, EnumStringId = SwitchFNomStr + SwitchFNom.Hz50.ToString()},
                new EnumValue {Value = (int)SwitchFNom.Hz60, EnumStringId = SwitchFNomStr + SwitchFNom.Hz60.ToString()},
            };
        }

        /// <summary>
        /// Three choices: Left, Right and Auto.
        /// </summary>
        public void AssignAvailableNeutralDetection()
        {
            AvailableNeutralDetection = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchNeutral.Left, EnumStringId = SwitchNeutralStr + SwitchNeutral.Left.ToString()},
                new EnumValue {Value = (int)SwitchNeutral.Right, EnumStringId = SwitchNeutralStr + SwitchNeutral.Right.ToString()},
                new EnumValue {Value = (int)SwitchNeutral.Auto, EnumStringId = SwitchNeutralStr + SwitchNeutral.Auto.ToString()},
            };
        }

        /// <summary>
        /// Three choices, each id built from SwitchPhaseRotationStr, e.g.
        /// "SwitchPhaseRotation_VerifyABC".
        /// </summary>
        public void AssignAvailablePhaseRotation()
        {
            AvailablePhaseRotation = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchPhaseRotation.VerifyCompatible, EnumStringId = SwitchPhaseRotationStr + SwitchPhaseRotation.VerifyCompatible.ToString()},
                new EnumValue {Value = (int)SwitchPhaseRotation.VerifyABC, EnumStringId = SwitchPhaseRotationStr + SwitchPhaseRotation.VerifyABC.ToString()},
                new EnumValue {Value = (int)SwitchPhaseRotation.VerifyACB, EnumStringId = SwitchPhaseRotationStr + SwitchPhaseRotation.VerifyACB.ToString()},
            };
        }

        /// <summary>
        /// Fixed at two choices, Main_Main and Main_Gen; these are the only values
        /// AssignAvailableSourcePriority handles.
        /// </summary>
        public void AssignAvailableSourceApplication()
        {
            AvailableSourceApplication = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchSourceApplication.Main_Main, EnumStringId = SwitchSourceApplicationStr + SwitchSourceApplication.Main_Main.ToString()},
                new EnumValue {Value = (int)SwitchSourceApplication.Main_Gen, EnumStringId = SwitchSourceApplicationStr + SwitchSourceApplication.Main_Gen.ToString()},
            };
        }

        /// <summary>
        /// Two choices, OneA and FiveA.
        /// </summary>
        public void AssignAvailableCTRatioSecondary()
        {
            AvailableCTRatioSecondary = new List<EnumValue>
            {
                new EnumValue {Value = (int)CTSecondary.OneA, EnumStringId = CTSecondaryStr + CTSecondary.OneA.ToString()},
                new EnumValue {Value = (int)CTSecondary.FiveA, EnumStringId = CTSecondaryStr + CTSecondary.FiveA.ToString()},
            };
        }

        /// <summary>
        /// Two choices, NotInverted and Inverted, stored in the list exposed as
        /// AvailableSource1Set.
        /// </summary>
        public void AssignAvailableSource1Set()
        {
            AvailableSource1Set = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchInvertSource.NotInverted, EnumStringId = SwitchInvertSourceStr + SwitchInvertSource.NotInverted.ToString()},
                new EnumValue {Value = (int)SwitchInvertSource.Inverted, EnumStringId = SwitchInvertSourceStr + SwitchInvertSource.Inverted.ToString()},
            };
        }

        /// <summary>
        /// Two choices, No and Yes.
        /// </summary>
        public void AssignAvailableManualRetransfer()
        {
            AvailableManualRetransfer = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchManualRetransfer.No, EnumStringId = SwitchManualRetransferStr + SwitchManualRetransfer.No.ToString()},
                new EnumValue {Value = (int)SwitchManualRetransfer.Yes, EnumStringId = SwitchManualRetransferStr + SwitchManualRetransfer.Yes.ToString()},
            };
        }

        /// <summary>
        /// Two choices, No and Yes.
        /// </summary>
        public void AssignAvailableTestOnLoadPriority()
        {
            AvailableTestOnLoadPriority = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchTestOnLoadPriority.No, EnumStringId = SwitchTestOnLoadPriorityStr + SwitchTestOnLoadPriority.No.ToString()},
                new EnumValue {Value = (int)SwitchTestOnLoadPriority.Yes, EnumStringId = SwitchTestOnLoadPriorityStr + SwitchTestOnLoadPriority.Yes.ToString()},
            };
        }

        /// <summary>
        /// Builds a new list from the current SourceApplication rather than editing the old one.
        /// </summary>
        public void AssignAvailableSourcePriority()
        {
            List<EnumValue> availableSourcePriorities = new List<EnumValue>();
            // Main_Main offers three priorities: Network, Source1 and Source2, in that order.
            if (SourceApplication == SwitchSourceApplication.Main_Main)
            {
                availableSourcePriorities.Add(new EnumValue { Value = (int)SwitchPriority.Network, EnumStringId = SwitchPriorityStr + SwitchPriority.Network.ToString() });
                availableSourcePriorities.Add(new EnumValue { Value = (int)SwitchPriority.Source1, EnumStringId = SwitchPriorityStr + SwitchPriority.Source1.ToString() });
                availableSourcePriorities.Add(new EnumValue { Value = (int)SwitchPriority.Source2, EnumStringId = SwitchPriorityStr + SwitchPriority.Source2.ToString() });
            }
            // A separate if, not else-if; the two values are distinct, so at most one branch adds
            // entries. Main_Gen offers Source1 only. Any other SourceApplication value leaves the
            // list empty.
            if (SourceApplication == SwitchSourceApplication.Main_Gen)
            {
                availableSourcePriorities.Add(new EnumValue { Value = (int)SwitchPriority.Source1, EnumStringId = SwitchPriorityStr + SwitchPriority.Source1.ToString() });
            }
            // Goes through the property setter; callers holding the previous list keep their own
            // unchanged copy.
            AvailableSourcePriority = availableSourcePriorities;
        }

        /// <summary>
        /// Two choices, No and Yes.
        /// </summary>
        public void AssignAvailableExternalOnLoadPriority()
        {
            AvailableExternalOnLoadPriority = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchExternalOnLoadPriority.No, EnumStringId = SwitchExternalOnLoadPriorityStr + SwitchExternalOnLoadPriority.No.ToString()},
                new EnumValue {Value = (int)SwitchExternalOnLoadPriority.Yes, EnumStringId = SwitchExternalOnLoadPriorityStr + SwitchExternalOnLoadPriority.Yes.ToString()},
            };
        }

        /// <summary>
        /// Three choices: Off, On and Int.
        /// </summary>
        public void AssignAvailableLCDControllerBacklight()
        {
            AvailableLCDControllerBacklight = new List<EnumValue>
            {
                new EnumValue {Value = (int)SwitchBacklight.Off, EnumStringId = SwitchBacklightStr + SwitchBacklight.Off.ToString()},
                new EnumValue {Value = (int)SwitchBacklight.On, EnumStringId = SwitchBacklightStr + SwitchBacklight.On.ToString()},
                new EnumValue {Value = (int)SwitchBacklight.Int, EnumStringId = SwitchBacklightStr + SwitchBacklight.Int.ToString()},
            };
        }
        #endregion


        #region ValidationManager
        /// <summary>
        /// Each call creates a new manager, discarding any rules registered on the previous one.
        /// Virtual so a derived section can register other rules.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            // CTRatioPrimary is passed as a lambda rather than its current value, with a range of
            // 1 to 4000. The limits are also passed as the strings "1" and "4000" along with the
            // rule's message id.
            ValidationManager.SetRuleFor<int>(() => CTRatioPrimary, new RangeValidator<int>(1, 4000), "DirisDeviceCTPrimaryRangeValidation", new List<string> { 1.ToString(), 4000.ToString() });
        }
        #endregion
    }
}
