/*
 * Defines the data-contract content types for configuration sections: a single analog input with
 * optional validation rules, a list of such inputs, a branch architecture that offers allowed CT
 * counts for one or two panel boards, and an empty placeholder. The three types derived from
 * CCfgSectionContentBase give an empty string for Value, DefaultUnit and ToFormattedString. In the
 * branch architecture, setting the panel-board count rebuilds both choice lists, and setting the
 * first board's CT count rebuilds only the second board's list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    #region CSectionContentAnaLogInECI

    [DataContract]
    public class CSectionContentAnalogicalInputECI
    {
        public CSectionContentAnalogicalInputECI()
        {
            ValidationManager validationManager = new ValidationManager();
        }

        #region Properties

        /// <summary>
        /// Carries no DataMember, so it is not part of the contract. It holds the rules only after
        /// InitializeValidation has assigned it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public AnalogicalMode Mode { get; set; }

        [DataMember]
        public AnalogicalUnit Unit { get; set; }

        [DataMember]
        public int IntegrationTime { get; set; }

        [DataMember]
        public AnalogicalSynchroType SynchroType { get; set; }

        [DataMember]
        public List<CAnalogicalInputPointECI> XYPoints { get; set; }

        #endregion //Properties

        #region Method
        /// <summary>
        /// Replaces any earlier manager on each call, so rules are not added twice. It registers
        /// two rules: a length check on Name and an inclusive-range check on IntegrationTime. Each
        /// rule's min and max are also passed as strings alongside the message key.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(CAnalogicalInputECIMiscValue.CAnaLogInECINameCharactersMinLength, CAnalogicalInputECIMiscValue.CAnaLogInECINameCharactersMaxLength), "EciAnaLogicalInputNameLengthValidation", new List<string> { CAnalogicalInputECIMiscValue.CAnaLogInECINameCharactersMinLength.ToString(), CAnalogicalInputECIMiscValue.CAnaLogInECINameCharactersMaxLength.ToString() });
            ValidationManager.SetRuleFor(() => IntegrationTime, new RangeValidator<int>(CAnalogicalInputECIMiscValue.CAnaLogInECIIntegrationTimeMinValue, CAnalogicalInputECIMiscValue.CAnaLogInECIIntegrationTimeMaxValue), "EciAnaLogicalInputIntegrationTimeValidation", new List<string> { CAnalogicalInputECIMiscValue.CAnaLogInECIIntegrationTimeMinValue.ToString(), CAnalogicalInputECIMiscValue.CAnaLogInECIIntegrationTimeMaxValue.ToString() });
        }
        #endregion //Method
    }

    #endregion //CSectionContentAnaLogInECI

    #region CSectionContentAnaLogInECIs

    [DataContract]
    public class CSectionContentAnalogicalInputsECI : CCfgSectionContentBase, ICfgSectionContentAnalogicalInputs
    {
        public CSectionContentAnalogicalInputsECI()
        {
            // Starts as an empty list, so callers can add inputs without a null check after
            // construction.
            AnaLogicInputs = new List<CSectionContentAnalogicalInputECI>();
        }

        #region Properties
        [DataMember]
        public List<CSectionContentAnalogicalInputECI> AnaLogicInputs { get; set; }
        #endregion

        #region CSectionContent
        public override string Value
        {
            get
            {
                // Calling ToString with a culture on a string returns the same string, so this is
                // always empty.
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores both format and provider, and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion
    }

    #endregion


    #region CSectionContentBranchArchitectureBCMS

    [DataContract]
    public class CSectionContentBranchArchitectureBCMS : CCfgSectionContentBase, ICfgSectionContentBranchArchitecture
    {
        /// <summary>
        /// Prefix joined with a BCMSCTNumber member name to build each choice's string id, for
        /// example "BCMSCTNumber_CT12".
        /// </summary>
        protected const string SolidCoreCTStr = "BCMSCTNumber_";

        private BCMSNoPanelBoard numberOfPanelBoard;
        private BCMSCTNumber pbOneCTCount;

        #region CSectionContentBranchArchitectureBCMS
        /// <summary>
        /// Fills both choice lists before any property is set. Both use the default values of
        /// NumberOfPanelBoard and PBOneCTCount.
        /// </summary>
        public CSectionContentBranchArchitectureBCMS()
        {
            AssignAvailablePBOneCT();
            AssignAvailablePBTwoCT();
        }

        #endregion

        #region Properties

        [DataMember]
        public BCMSNoPanelBoard NumberOfPanelBoard
        {
            get { return numberOfPanelBoard; }
            // Rebuilds both lists because the panel-board count decides the first board's range
            // and whether the second board gets real choices. PBOneCTCount and PBTwoCTCount are
            // left unchanged, even if they are no longer offered.
            set
            {
                numberOfPanelBoard = value;
                AssignAvailablePBOneCT();
                AssignAvailablePBTwoCT();
            }
        }

        [DataMember]
        public BCMSCTType TypeOfCT { get; set; }

        [DataMember]
        public BCMSCTNumber PBOneCTCount
        {
            get { return pbOneCTCount; }
            // Only the second board's list depends on this count, so the first board's list is
            // kept.
            set
            {
                pbOneCTCount = value;
                AssignAvailablePBTwoCT();
            }
        }
        /// <summary>
        /// Recomputed by the setters, so any value assigned here is replaced the next time
        /// NumberOfPanelBoard is set.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailablePBOneCT { get; set; }

        [DataMember]
        public BCMSCTNumber PBTwoCTCount { get; set; }

        [DataMember]
        public IList<EnumValue> AvailablePBTwoCT { get; set; }

        #endregion

        #region CCfgSectionContentBase
        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region Method

        /// <summary>
        /// Always offers the five counts from 12 to 36 in steps of 6. With exactly one panel board
        /// it adds 42 to 72, giving 11 choices. Value holds the literal count, not the enum's
        /// underlying number.
        /// </summary>
        private void AssignAvailablePBOneCT()
        {
            AvailablePBOneCT = new List<EnumValue>();

            AvailablePBOneCT.Add(new EnumValue { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12 });
            AvailablePBOneCT.Add(new EnumValue { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18 });
            AvailablePBOneCT.Add(new EnumValue { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24 });
            AvailablePBOneCT.Add(new EnumValue { Value = 30, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT30 });
            AvailablePBOneCT.Add(new EnumValue { Value = 36, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT36 });

            if (NumberOfPanelBoard == BCMSNoPanelBoard.One)
            {
                AvailablePBOneCT.Add(new EnumValue { Value = 42, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT42 });
                AvailablePBOneCT.Add(new EnumValue { Value = 48, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT48 });
                AvailablePBOneCT.Add(new EnumValue { Value = 54, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT54 });
                AvailablePBOneCT.Add(new EnumValue { Value = 60, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT60 });
                AvailablePBOneCT.Add(new EnumValue { Value = 66, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT66 });
                AvailablePBOneCT.Add(new EnumValue { Value = 72, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT72 });
            }
        }

        /// <summary>
        /// Depends on NumberOfPanelBoard and PBOneCTCount, not on AvailablePBOneCT, so the order of
        /// the two Assign calls does not matter.
        /// </summary>
        private void AssignAvailablePBTwoCT()
        {
            AvailablePBTwoCT = new List<EnumValue>();

            // A single board leaves nothing to share, so the only choice is CTNone with value 0.
            if (NumberOfPanelBoard == BCMSNoPanelBoard.One)
            {
                AvailablePBTwoCT.Add(new EnumValue { Value = 0, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CTNone });
            }
            else
            {
                //Available CT for PB2 are to set according to available CT of PB1 
                switch (PBOneCTCount)
                {
                    // The second board may have any 6-step count from 12 up to the first board's
                    // count. For example, CT24 gives 12, 18 and 24.
                    case BCMSCTNumber.CT12:
                        AvailablePBTwoCT.Add(new EnumValue { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12 });
                        break;
                    case BCMSCTNumber.CT18:
                        AvailablePBTwoCT.Add(new EnumValue { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18 });
                        break;
                    case BCMSCTNumber.CT24:
                        AvailablePBTwoCT.Add(new EnumValue { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24 });
                        break;
                    case BCMSCTNumber.CT30:
                        AvailablePBTwoCT.Add(new EnumValue { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 30, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT30 });
                        break;
                    case BCMSCTNumber.CT36:
                        AvailablePBTwoCT.Add(new EnumValue { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 30, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT30 });
                        AvailablePBTwoCT.Add(new EnumValue { Value = 36, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT36 });
                        break;
                    // Any other first-board count, such as 42 and above or CTNone, leaves the
                    // second board with no choices.
                    default:
                        break;
                }
            }

        }
        #endregion
    }


    #endregion


    #region CSectionContentDummy
    /// <summary>
    /// Content with no data of its own. Every formatting member returns an empty string.
    /// </summary>
    [DataContract]
    public class CSectionContentDummy :  CCfgSectionContentBase, ICfgSectionContentDummy
    {
        #region CSectionContentDummy
        public CSectionContentDummy()
        {
        }
        #endregion

        #region CCfgSectionContentBase
        public override string Value { get { return string.Empty; } }
        public override string DefaultUnit { get { return string.Empty; } }
        /// <summary>
        /// Ignores format and provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider) { return string.Empty; } 
        #endregion
    }
    #endregion
}
