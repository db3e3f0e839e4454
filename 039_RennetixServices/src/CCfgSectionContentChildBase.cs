/*
 * Base for configuration section items, holding a property dependency dictionary, a Jbus version
 * and a validation manager that only InitializeValidation creates.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;

    [DataContract]
    public class CCfgSectionContentChildBase
    {
        public CCfgSectionContentChildBase()
        {
            this.PropertyDependencyDictionary = new Dictionary<string, CPropertyDependencyItem>();
        }

        /// <summary>
        /// Not a data member, so it is not serialized. It stays null until InitializeValidation
        /// runs.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public double JbusVersion { get; set; }

        [DataMember]
        public Dictionary<string, CPropertyDependencyItem> PropertyDependencyDictionary { get; set; }

        public virtual void InitializeValidation()
        {
            this.ValidationManager = new ValidationManager();
        }
    }
}
