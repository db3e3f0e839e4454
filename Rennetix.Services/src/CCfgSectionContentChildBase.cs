/*
 * Base for child section content. It keeps a Jbus version, a dependency table keyed by property
 * name that starts empty, and a ValidationManager that stays null until InitializeValidation runs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CCfgSectionContentChildBase
    {
        public CCfgSectionContentChildBase()
        {
            PropertyDependencyDictionary = new Dictionary<string, CPropertyDependencyItem>();
        }

        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public double JbusVersion
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<string, CPropertyDependencyItem> PropertyDependencyDictionary { get; set; }

        /// <summary>
        /// Each call creates a new manager, which discards any rules added before.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }
    }
}
