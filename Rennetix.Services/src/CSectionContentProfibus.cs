/*
 * Holds a Profibus section: a station address, two no/yes options with their selectable values,
 * and a list of module items. The constructor starts Modules empty and fills both option lists.
 * InitializeValidation limits Address to 1 through 126.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentProfibus : CCfgSectionContentBase, ICfgSectionCommunication
    {
        #region <Constructor>

        public CSectionContentProfibus()
            : base()
        {
            // Modules starts as an empty list rather than null, so callers can add items straight
            // away.
            Modules = new List<CfgProfibusModuleItem>();
            AssignAvailableProfibusExtParamValues();
            AssignAvailableProfibusExtDiagValues();
        }

        #endregion

        [DataMember]
        public int Address
        { get; set; }

        [DataMember]
        public ProfibusExtNoYesValue ExtParam
        { get; set; }

        [DataMember]
        public List<EnumValue> AvailableProfibusExtParamValues
        { get; set; }

        [DataMember]
        public ProfibusExtNoYesValue ExtDiag
        { get; set; }

        [DataMember]
        public List<EnumValue> AvailableProfibusExtDiagValues
        { get; set; }

        [DataMember]
        public List<CfgProfibusModuleItem> Modules
        { get; set; }

        /// <summary>
        /// The IGeneric members give no text for this section, and ToFormattedString ignores its
        /// format and provider.
        /// </summary>
        public override string Value
        {
            get { return string.Empty; }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return string.Empty;
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Address must be 1 through 126, so 0 or 127 fails. The two bounds are passed as
            // strings with the message key.
            ValidationManager.SetRuleFor<int>(() => Address, new RangeValidator<int>(1, 126), "AddressVarValidation", new List<string>() { 1.ToString(), 126.ToString() });
        }

        /// <summary>
        /// Both option lists hold the same two entries, No as 0 and Yes as 1, with ids such as
        /// "YesNoStatus_No". They are separate list objects, so changing one leaves the other
        /// unchanged.
        /// </summary>
        private void AssignAvailableProfibusExtParamValues()
        {
            AvailableProfibusExtParamValues = new List<EnumValue>();
            AvailableProfibusExtParamValues.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = ProfibusExtStr + ProfibusExtNoYesValue.No.ToString(),
            });
            AvailableProfibusExtParamValues.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = ProfibusExtStr + ProfibusExtNoYesValue.Yes.ToString(),
            });
        }

        private void AssignAvailableProfibusExtDiagValues()
        {
            AvailableProfibusExtDiagValues = new List<EnumValue>();
            AvailableProfibusExtDiagValues.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = ProfibusExtStr + ProfibusExtNoYesValue.No.ToString(),
            });
            AvailableProfibusExtDiagValues.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = ProfibusExtStr + ProfibusExtNoYesValue.Yes.ToString(),
            });
        }

        /// <summary>
        /// This is an instance field, not a constant. Its initializer runs before the constructor
        /// body, so it is already set when the two Assign methods read it.
        /// </summary>
        private string ProfibusExtStr = "YesNoStatus_";
    }
}
