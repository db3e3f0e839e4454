using System;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of string in upper case
    /// </summary>
    public class ToUpperValidator : ValidatorBase<string>
    {

        #region Constructors

        /// <summary>
        /// The message is in French, like the other defaults, and can only be changed by a derived
        /// class.
        /// </summary>
        public ToUpperValidator()
        {
            DefaultMessage = "La casse de la chaine n'est pas valide";
        }
        #endregion

        #region Methods
        /// <summary>
        /// test if string is upper case
        /// </summary>
        /// <param name="value">strings</param>
        /// <returns>True if string is upper case otherwise false</returns>
        public override bool Validate(string value)
        {
            // A null value passes, because ToUpper is only called on a non-null value. The
            // comparison uses the current culture, so strings with no letters always pass.
            if (value != null && value != value.ToUpper())
                return false;
            return true;
        }
        #endregion
    }
}
