using System.Collections;
using System.Collections.Generic;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator qui test la validité d'une Collection. Permet de crée des règles de validations personnelles
    /// sur une collection
    /// </summary>
    public class CollectionValidator<T> : ValidatorBase<T>
        where T:class
    {
        #region Properties

        /// <summary>
        /// Holds the collection that derived validators check an item against.
        /// </summary>
        IList _currentCollection;
        /// <summary>
        /// Collection courante sur laquelle portera la validation.
        /// </summary>
        public IList CurrentCollection
        {
            get { return _currentCollection; }
            set { _currentCollection = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// CurrentCollection starts null and must be set before a derived Validate reads it.
        /// </summary>
        public CollectionValidator()
        {
            
        }
        #endregion

        #region Methods

        /// <summary>
        /// Méthode de validation, implémenté par CollectionValidator.
        /// </summary>
        public override bool Validate(T value)
        {           
            // At this level every item fails; a derived class has to override Validate to give the
            // real rule.
            return false;           
        } 

        #endregion



    }
}
