using System;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Unlike RequiredValidator&lt;string&gt;, this also rejects text made only of white space.
    /// </summary>
    public class RequiredStringValidator : ValidatorBase<string>
    {
        #region Constructors
        public RequiredStringValidator()
        {
            DefaultMessage = "Ce champs est requis";
        }

        #endregion

        #region Methods
        /// <summary>
        /// Test si la valeur de la chaine n'est pas null ou vide
        /// </summary>
        /// <param name="value">chaine de caractère à tester</param>
        /// <returns>true si la chaine. sinon false</returns>
        public override bool Validate(string value)
        {
            // Checked first so that Trim is never called on null.
            if (value == null)
                return false;
            // For example, "   " trims to "" and fails, while " a " passes.
            return !string.IsNullOrEmpty(value.Trim());
        }
        #endregion
    }
}
