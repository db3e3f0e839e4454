using System;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Basic implementation of IValidator
    /// </summary>
    /// <typeparam name="T">Type of objects to validate</typeparam>
    public abstract class ValidatorBase<T> : IValidator<T>
    {
        #region Properties

        /// <summary>
        /// Set once by each derived constructor; only derived classes can change it, and callers
        /// read it as the text to show when Validate returns false.
        /// </summary>
        private string _defaultMessage;
        /// <summary>
        ///  Default error message of the property
        /// </summary>
        public string DefaultMessage
        {
            get { return _defaultMessage; }
            protected set { _defaultMessage = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Performs validation logic
        /// </summary>
        /// <param name="value">Object to validate</param>
        /// <returns>True if validation succed</returns>
        public abstract bool Validate(T value);
        #endregion
    }
}
