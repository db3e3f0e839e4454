/*
 * Describes a logical output channel with a name and an input type chosen from two offered
 * options, plus a name-length validation rule.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgLogicalOutput : CfgInputOutputBase
    {
        /// <summary>
        /// Joined with an enum name, as in "InputType_NO"; it is set before the constructor body
        /// uses it.
        /// </summary>
        private string InputTypeStr = "InputType_";

        public CfgLogicalOutput()
        {
            AssignAvailableInputType();
            // Registers the key "Name" in the inherited dependency dictionary, as CfgLogicalInput
            // does.
            this.PropertyDependencyDictionary.Add(nameof(Name), new CPropertyDependencyItem());
        }

        #region Public Property
        /// <summary>
        /// Input Type
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableInputType { get; set; }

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
        

        #endregion 
        #region Override
        public override void InitializeValidation()
        {
            // Assigns the inherited ValidationManager a new instance without calling the base
            // method, so it holds only the name rule; a second call discards the earlier manager.
            ValidationManager = new ValidationManager();
            ValidationManager.SetRuleFor(
                () => Name,
                new LengthOfStringValidator(1, 32),
                "EciAnaLogicalInputNameLengthValidation", new List<String>() { 1.ToString(), 32.ToString() });
        }
        #endregion
        #region Private Method 
        /// <summary>
        /// Assign Available Input Type
        /// </summary>
        private void AssignAvailableInputType()
        {
            // Offers the same two choices, NO and NC, as the logical input.
            AvailableInputType = new List<EnumValue>();
            AvailableInputType.Add(new EnumValue() { Value = (int)InputType.NO, EnumStringId = this.InputTypeStr + InputType.NO.ToString() });
            AvailableInputType.Add(new EnumValue() { Value = (int)InputType.NC, EnumStringId = this.InputTypeStr + InputType.NC.ToString() });
        }
      
        #endregion

    }
}
