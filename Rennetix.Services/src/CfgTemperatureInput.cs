/*
 * Describes a configurable temperature input as a data contract that carries only a Name.
 * InitializeValidation creates its ValidationManager and adds a 1-to-32 character rule for Name;
 * until then the manager is null.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgTemperatureInput : CfgInputOutputBase
    {
        public CfgTemperatureInput()
        {
        }

      

        #region public variable

        /// <summary>
        /// This is not a data member, so it is not serialized and a deserialized copy needs
        /// InitializeValidation again.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public string Name { get; set; }

       
        #endregion


        #region Public Method
        public override void InitializeValidation()
        {
            // Validation rule Initialization.
            ValidationManager = new ValidationManager();

            ValidationManager.SetRuleFor<string>(() => Name, new LengthOfStringValidator(1, 32), "EciAnaLogicalInputNameLengthValidation", new List<string>(){
             1.ToString(),
             32.ToString(),
            });
            
        }
        #endregion
    }
}
