using System;
using System.Collections.Generic;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of this property 
    /// </summary>
    /// <typeparam name="T">Type for which he is valide</typeparam>
    public class RequiredValidator<T> : ValidatorBase<T>
    {
        #region Constructors
        public RequiredValidator()
        {
            DefaultMessage = "Ce champs est requis";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Test is value of property is not null
        /// </summary>
        /// <param name="value">Value to test</param>
        /// <returns>True if value is not null. otherwise false</returns>
        public override bool Validate(T value)
        {
            // Fails on default(T): null for reference types, but also 0 for int and false for
            // bool. So a required numeric field holding zero counts as missing.
            return !EqualityComparer<T>.Default.Equals(value, default(T));
        }
        #endregion
    }
}
