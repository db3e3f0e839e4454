/*
 * Abstract base for configuration section contents: it derives from CValue, implements
 * ICfgSection, and gives every section a ValidationManager and a property-dependency dictionary.
 * Both are created in the constructor, so a newly built subclass never sees either as null. Only
 * the dependency dictionary is part of the data contract.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
namespace Rennetix.Services
{
    [DataContract]
    public abstract class CCfgSectionContentBase : CValue, ICfgSection 
    {
        #region members
        private ValidationManager m_validationManager;
        /// <summary>
        /// Keyed by string; entries are added by subclasses or callers, since this class adds none.
        /// </summary>
        private Dictionary<string, CPropertyDependencyItem> m_dictionaryOfPropertyDependency;
        #endregion

        #region ctor
        public CCfgSectionContentBase()
            : base()
        {
            ValidationManager = new ValidationManager();
            PropertyDependencyDictionary = new Dictionary<string, CPropertyDependencyItem>();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Discards any rules already registered by installing a new, empty manager; subclasses
        /// that need rules override this and call it first.
        /// </summary>
        public virtual void InitializeValidation()
        {
            // No validations rules required for most of section
            ValidationManager = new ValidationManager();
        }
    

        #endregion

        #region ICfgSectionContent methods
        public ValidationManager ValidationManager
        {
            get
            {
                return m_validationManager;
            }
            set
            {
                m_validationManager = value;
            }
        }

      
        /// <summary>
        /// Serialized with the section, unlike ValidationManager, which a receiver must rebuild.
        /// </summary>
        [DataMember]
        public Dictionary<string, CPropertyDependencyItem> PropertyDependencyDictionary
        {
            get { return m_dictionaryOfPropertyDependency; }
            set { m_dictionaryOfPropertyDependency = value; }
        }
        #endregion
    }
}
