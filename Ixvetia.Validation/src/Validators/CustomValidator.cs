using System;

namespace Ixvetia.Validation.Validators
{
    /// <summary>
    /// Permet de personnaliser un implementation de IValidator&lt;T&gt;
    /// </summary>
    /// <typeparam name="T">Type pour lequel on fait une validation</typeparam>
    public class CustomValidator<T>:ValidatorBase<T>
    {
        #region Constructors
        /// <summary>
        /// A null predicate is accepted here, but every value then fails validation.
        /// </summary>
        public CustomValidator(Predicate<T> predicate)
        {
            _predicate = predicate;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Implementation of the Predicate permit the custom validation
        /// </summary>
        private Predicate<T> _predicate;

        #endregion

        #region Methods
       
        /// <summary>
        /// validate the value of property T
        /// </summary>
        /// <param name="value">Object to validate</param>
        /// <returns>True if validation succeed. otherwise false</returns>
        public override bool Validate(T value)
        {
            // Starts as failed so that a missing predicate never lets a value through.
            bool result = false;
            if (_predicate != null)
            {
                // Whatever the predicate returns is the result, including any exception it throws.
                result = _predicate(value);
            }
            return result;
        }

        #endregion



    }
}
