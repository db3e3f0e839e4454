/*
 * Holds the network settings of a switch configuration section as serializable properties. For
 * each enumerated setting there is a parallel list of EnumValue choices, each pairing the enum's
 * integer with a string id made of a prefix constant plus the enum member name. The constructor
 * fills every choice list once. Only the source priority list is rebuilt later, whenever
 * SourceApplication is set, because its choices depend on that value. ValidationManager stays null
 * until InitializeValidation is called, which installs a single range rule on CTRatioPrimary; the
 * IValue members report no value text, unit or formatting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

using Ixvetia.Validation;

using Rennetix.Services;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Marked as a data contract, so only members carrying DataMember are serialized;
    /// ValidationManager and the prefix constants are not. A DataContractSerializer creates the
    /// object without running its constructor, so the list filling done in the constructor does not
    /// take place when an instance is deserialized.
    /// </summary>
    [DataContract]
    public class CSectionContentNetworkATyS : CCfgSectionContentBase, ICfgSectionContentNetwork, ICfgSectionNetwork, IValue, ICfgSectionGeneralSettings
    {
        /// <summary>
        /// Prefixes for the EnumStringId of each choice: an id is the prefix followed by the enum
        /// member name, so NetworkTypeStr with NetworkType.TwoNBL gives "NetworkType_TwoNBL". They
        /// are protected, so derived classes can build ids in the same form.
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
        /// Explicit backing field for SourceApplication, because that property's setter must do
        /// more than store the value.
        /// </summary>
        private SwitchSourceApplication sourceApplication;
        /// <summary>
        /// Fills every Available list, then sets the default source application. The default is
        /// written to the field rather than the property, so that assignment does not call
        /// AssignAvailableSourcePriority. AssignAvailableNetworkType is virtual, so an override in
        /// a derived class runs from here, before the derived constructor body.
        /// </summary>
        public CSectionContentNetworkATyS()
        {
            this.AssignAvailableCTRatioSecondary();
            this.AssignAvailableExternalOnLoadPriority();
            this.AssignAvailableLCDControllerBacklight();
            this.AssignAvailableManualRetransfer();
            this.AssignAvailableNetworkType();
            this.AssignAvailableNeutralDetection();
            this.AssignAvailableNominalFrequency();
            this.AssignAvailablePhaseRotation();
            this.AssignAvailableSource1Set();
            this.AssignAvailableSourceApplication();
            this.AssignAvailableSourcePriority();
            this.AssignAvailableTestOnLoadPriority();

            //Set default value
            this.sourceApplication = SwitchSourceApplication.Main_Main;
        } //eo CTor

        #region IValue
        /// <summary>
        /// Always yields an empty string: calling ToString with a format provider on a string
        /// returns the same string, so the invariant culture changes nothing.
        /// </summary>
        public override string Value
        {
            get
            {
                string result = string.Empty;
                return result.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores both format and provider and returns Value, so the result is also empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        /// <summary>
        /// Reports an empty unit string.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        #endregion

        #region Validation manager
        /// <summary>
        /// Not a data member, so it is not serialized. It is null until InitializeValidation
        /// assigns a new manager.
        /// </summary>
        public ValidationManager ValidationManager
        {
            get;
            set;
        }
        #endregion

        #region DataMember
        /// <summary>
        /// DataMember applies to the property below it. The #region directive in between is handled
        /// by the preprocessor and does not detach the attribute. Every setting and choice list
        /// that follows uses the same pattern.
        /// </summary>
        [DataMember]
        #region Network Type
        public NetworkType NetworkType
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// A plain integer with no validation rule in this class, unlike CTRatioPrimary.
        /// </summary>
        [DataMember]
        #region Nominal voltatge
        public int NominalVolatge
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Nominal frequency
        public SwitchFNom NominalFrequency
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Neutral detection
        public SwitchNeutral NeutralDetection
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Phase rotation
        public SwitchPhaseRotation PhaseRotation
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Setting this property, including when a serializer assigns it, replaces
        /// AvailableSourcePriority with the choices for the new value. SourcePriority itself is
        /// left unchanged, so it can hold a value the new list no longer offers, for example
        /// Network after switching to Main_Gen.
        /// </summary>
        [DataMember]
        #region Source application type
        public SwitchSourceApplication SourceApplication
        {
            get
            {
                return sourceApplication;
            }

            set
            {
                sourceApplication = value;
                // Runs after the field is written, since AssignAvailableSourcePriority reads
                // SourceApplication to choose the entries.
                this.AssignAvailableSourcePriority();
            }
        }

        #endregion

        /// <summary>
        /// The only setting with a validation rule; its bounds are set in InitializeValidation.
        /// </summary>
        [DataMember]
        #region CT Ratio Primary
        public int CTRatioPrimary
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region CT Ratio Secondary
        public CTSecondary CTRatioSecondary
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Source 1 Set
        public SwitchInvertSource Source1Set
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Manual retransfer
        public SwitchManualRetransfer ManualRetransfer
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// The choices offered for this setting depend on SourceApplication; see
        /// AssignAvailableSourcePriority.
        /// </summary>
        [DataMember]
        #region Source priority
        public SwitchPriority SourcePriority
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Test on load priority
        public SwitchTestOnLoadPriority TestOnLoadPriority
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region External on load priority
        public SwitchExternalOnLoadPriority ExternalOnLoadPriority
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region LCD controller backlight
        public SwitchBacklight LCDControllerBacklight
        {
            get;
            set;
        }
        #endregion

        #region AvailableEnumValue

        /// <summary>
        /// Each Available list holds the choices for the matching setting as EnumValue entries
        /// carrying the integer enum value and a string id. The setters are public, so callers can
        /// swap a list wholesale. The Assign methods always create a new list rather than append,
        /// so calling them again never duplicates entries.
        /// </summary>
        [DataMember]
        #region Available network type
        public IList<EnumValue> AvailableNetworkType
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available nominal frequency
        public IList<EnumValue> AvailableNominalFrequency
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available neutral detection
        public IList<EnumValue> AvailableNeutralDetection
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available phase rotation
        public IList<EnumValue> AvailablePhaseRotation
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available source application type
        public IList<EnumValue> AvailableSourceApplication
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available CT ratio secondary
        public IList<EnumValue> AvailableCTRatioSecondary
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available source set
        public IList<EnumValue> AvailableSource1Set
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available manual retransfert
        public IList<EnumValue> AvailableManualRetransfer
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available test on load priority
        public IList<EnumValue> AvailableTestOnLoadPriority
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available source priority
        public IList<EnumValue> AvailableSourcePriority
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available external onload priority
        public IList<EnumValue> AvailableExternalOnLoadPriority
        {
            get;
            set;
        }
        #endregion

        [DataMember]
        #region Available lcdcontroller backlight
        public IList<EnumValue> AvailableLCDControllerBacklight
        {
            get;
            set;
        }
        #endregion
        #endregion
        #endregion

        #region Assign methods
        /// <summary>
        /// Virtual, unlike the other Assign methods, so a derived class can offer a different set
        /// of network types. Adds nine entries in the order shown; the first has Value
        /// (int)NetworkType.OneBL and id "NetworkType_OneBL".
        /// </summary>
        public virtual void AssignAvailableNetworkType()
        {
            this.AvailableNetworkType = new List<EnumValue>();
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.OneBL, EnumStringId = NetworkTypeStr + NetworkType.OneBL.ToString() });                 // 1BL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.TwoNBL, EnumStringId = NetworkTypeStr + NetworkType.TwoNBL.ToString() });              // 2NBL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.TwoBL, EnumStringId = NetworkTypeStr + NetworkType.TwoBL.ToString() });                 // 2BL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.ThreeNBL, EnumStringId = NetworkTypeStr + NetworkType.ThreeNBL.ToString() });            // 3NBL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.ThreeBL, EnumStringId = NetworkTypeStr + NetworkType.ThreeBL.ToString() });              // 3BL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.FourNBL, EnumStringId = NetworkTypeStr + NetworkType.FourNBL.ToString() });             // 4NBL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.FourBL, EnumStringId = NetworkTypeStr + NetworkType.FourBL.ToString() });               // 4BL
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.FourOneNBL, EnumStringId = NetworkTypeStr + NetworkType.FourOneNBL.ToString() });       // 4+1N
            this.AvailableNetworkType.Add(new EnumValue { Value = (int)NetworkType.FourTwoNBL, EnumStringId = NetworkTypeStr + NetworkType.FourTwoNBL.ToString() });       // 4+2N
        }
        /// <summary>
        /// Two choices, Hz50 and Hz60, with ids such as "SwitchFNom_Hz50". Like every list except
        /// the source priority one, its content does not depend on any other setting.
        /// </summary>
        public void AssignAvailableNominalFrequency()
        {
            this.AvailableNominalFrequency = new List<EnumValue>();
            this.AvailableNominalFrequency.Add(new EnumValue { Value = (int)SwitchFNom.Hz50, EnumStringId = SwitchFNomStr + SwitchFNom.Hz50.ToString() });
            this.AvailableNominalFrequency.Add(new EnumValue { Value = (int)SwitchFNom.Hz60, EnumStringId = SwitchFNomStr + SwitchFNom.Hz60.ToString() });
        }
        /// <summary>
        /// Three choices in the order Left, Right, Auto.
        /// </summary>
        public void AssignAvailableNeutralDetection()
        {

            this.AvailableNeutralDetection = new List<EnumValue>();

            this.AvailableNeutralDetection.Add(new EnumValue { Value = (int)SwitchNeutral.Left, EnumStringId = SwitchNeutralStr + SwitchNeutral.Left.ToString() });
            this.AvailableNeutralDetection.Add(new EnumValue { Value = (int)SwitchNeutral.Right, EnumStringId = SwitchNeutralStr + SwitchNeutral.Right.ToString() });
            this.AvailableNeutralDetection.Add(new EnumValue { Value = (int)SwitchNeutral.Auto, EnumStringId = SwitchNeutralStr + SwitchNeutral.Auto.ToString() });
        }
        /// <summary>
        /// Three choices, VerifyCompatible, VerifyABC and VerifyACB, with ids such as
        /// "SwitchPhaseRotation_VerifyABC".
        /// </summary>
        public void AssignAvailablePhaseRotation()
        {
            this.AvailablePhaseRotation = new List<EnumValue>();

            this.AvailablePhaseRotation.Add(new EnumValue { Value = (int)SwitchPhaseRotation.VerifyCompatible, EnumStringId = SwitchPhaseRotationStr + SwitchPhaseRotation.VerifyCompatible.ToString() });
            this.AvailablePhaseRotation.Add(new EnumValue { Value = (int)SwitchPhaseRotation.VerifyABC, EnumStringId = SwitchPhaseRotationStr + SwitchPhaseRotation.VerifyABC.ToString() });
            this.AvailablePhaseRotation.Add(new EnumValue { Value = (int)SwitchPhaseRotation.VerifyACB, EnumStringId = SwitchPhaseRotationStr + SwitchPhaseRotation.VerifyACB.ToString() });
        }
        /// <summary>
        /// Main_Main and Main_Gen are the only two values offered. They are also the only values
        /// for which AssignAvailableSourcePriority produces a non-empty list.
        /// </summary>
        public void AssignAvailableSourceApplication()
        {
            this.AvailableSourceApplication = new List<EnumValue>();
            this.AvailableSourceApplication.Add(new EnumValue { Value = (int)SwitchSourceApplication.Main_Main, EnumStringId = SwitchSourceApplicationStr + SwitchSourceApplication.Main_Main.ToString() });
            this.AvailableSourceApplication.Add(new EnumValue { Value = (int)SwitchSourceApplication.Main_Gen, EnumStringId = SwitchSourceApplicationStr + SwitchSourceApplication.Main_Gen.ToString() });
        }


        public void AssignAvailableCTRatioSecondary()
        {
            this.AvailableCTRatioSecondary = new List<EnumValue>();
            this.AvailableCTRatioSecondary.Add(new EnumValue { Value = (int)CTSecondary.OneA, EnumStringId = CTSecondaryStr + CTSecondary.OneA.ToString() });
            this.AvailableCTRatioSecondary.Add(new EnumValue { Value = (int)CTSecondary.FiveA, EnumStringId = CTSecondaryStr + CTSecondary.FiveA.ToString() });
        }
        public void AssignAvailableSource1Set()
        {
            this.AvailableSource1Set = new List<EnumValue>();
            this.AvailableSource1Set.Add(new EnumValue { Value = (int)SwitchInvertSource.NotInverted, EnumStringId = SwitchInvertSourceStr + SwitchInvertSource.NotInverted.ToString() });
            this.AvailableSource1Set.Add(new EnumValue { Value = (int)SwitchInvertSource.Inverted, EnumStringId = SwitchInvertSourceStr + SwitchInvertSource.Inverted.ToString() });
        }
        public void AssignAvailableManualRetransfer()
        {
            this.AvailableManualRetransfer = new List<EnumValue>();
            this.AvailableManualRetransfer.Add(new EnumValue { Value = (int)SwitchManualRetransfer.No, EnumStringId = SwitchManualRetransferStr + SwitchManualRetransfer.No.ToString() });
            this.AvailableManualRetransfer.Add(new EnumValue { Value = (int)SwitchManualRetransfer.Yes, EnumStringId = SwitchManualRetransferStr + SwitchManualRetransfer.Yes.ToString() });
        }
        public void AssignAvailableTestOnLoadPriority()
        {
            this.AvailableTestOnLoadPriority = new List<EnumValue>();
            this.AvailableTestOnLoadPriority.Add(new EnumValue { Value = (int)SwitchTestOnLoadPriority.No, EnumStringId = SwitchTestOnLoadPriorityStr + SwitchTestOnLoadPriority.No.ToString() });
            this.AvailableTestOnLoadPriority.Add(new EnumValue { Value = (int)SwitchTestOnLoadPriority.Yes, EnumStringId = SwitchTestOnLoadPriorityStr + SwitchTestOnLoadPriority.Yes.ToString() });
        }
        /// <summary>
        /// Builds the priority choices from the current SourceApplication. Main_Main yields
        /// Network, Source1 and Source2; Main_Gen yields Source1 alone; any other value yields an
        /// empty list. The list is filled locally and assigned in one step at the end, so the
        /// property is never left holding a partly filled list.
        /// </summary>
        public void AssignAvailableSourcePriority()
        {
            List<EnumValue> lRes = new List<EnumValue>();

            if (this.SourceApplication == SwitchSourceApplication.Main_Main)
            {
                lRes.Add(new EnumValue { Value = (int)SwitchPriority.Network, EnumStringId = SwitchPriorityStr + SwitchPriority.Network.ToString()});
                lRes.Add(new EnumValue { Value = (int)SwitchPriority.Source1, EnumStringId = SwitchPriorityStr + SwitchPriority.Source1.ToString() });
                lRes.Add(new EnumValue { Value = (int)SwitchPriority.Source2, EnumStringId = SwitchPriorityStr + SwitchPriority.Source2.ToString() });
            }

            // A second if rather than else; the two tests exclude each other, so at most one
            // branch adds entries.
            if(this.SourceApplication == SwitchSourceApplication.Main_Gen)
            {
                lRes.Add(new EnumValue { Value = (int)SwitchPriority.Source1, EnumStringId = SwitchPriorityStr + SwitchPriority.Source1.ToString() });
            }

            AvailableSourcePriority = lRes;
            
        }

        public void AssignAvailableExternalOnLoadPriority()
        {
            this.AvailableExternalOnLoadPriority = new List<EnumValue>();
            this.AvailableExternalOnLoadPriority.Add(new EnumValue { Value = (int)SwitchExternalOnLoadPriority.No, EnumStringId = SwitchExternalOnLoadPriorityStr + SwitchExternalOnLoadPriority.No.ToString() });
            this.AvailableExternalOnLoadPriority.Add(new EnumValue { Value = (int)SwitchExternalOnLoadPriority.Yes, EnumStringId = SwitchExternalOnLoadPriorityStr + SwitchExternalOnLoadPriority.Yes.ToString() });
        }

        /// <summary>
        /// Three choices in the order Off, On, Int.
        /// </summary>
        public void AssignAvailableLCDControllerBacklight()
        {
            AvailableLCDControllerBacklight = new List<EnumValue>();
            this.AvailableLCDControllerBacklight.Add(new EnumValue { Value = (int)SwitchBacklight.Off, EnumStringId = SwitchBacklightStr + SwitchBacklight.Off.ToString() });
            this.AvailableLCDControllerBacklight.Add(new EnumValue { Value = (int)SwitchBacklight.On, EnumStringId = SwitchBacklightStr + SwitchBacklight.On.ToString() });
            this.AvailableLCDControllerBacklight.Add(new EnumValue { Value = (int)SwitchBacklight.Int, EnumStringId = SwitchBacklightStr + SwitchBacklight.Int.ToString() });
        }
        #endregion

        #region Validation Control
        /// <summary>
        /// Replaces any existing ValidationManager with a new one, so rules registered on the old
        /// manager are dropped. It must run before ValidationManager is read, which is otherwise
        /// null. Being virtual, a derived section can override it to register further rules.
        /// </summary>
        public virtual void InitializeValidation()
        {
            // Registers one rule: CTRatioPrimary checked by a RangeValidator with bounds 1 and
            // 4000 under the given message key. The same bounds are also passed as the strings "1"
            // and "4000". The lambda identifies which property the rule applies to.
            this.ValidationManager = new ValidationManager();

            //CTRatioPrimary
            this.ValidationManager.SetRuleFor(() => CTRatioPrimary, new RangeValidator<int>(1, 4000), "DirisDeviceCTPrimaryRangeValidation", new List<string>() { 1.ToString(), 4000.ToString() });

        } 
        #endregion
    }
}
