using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of string
    /// </summary>
    public class NumericValidator : ValidatorBase<int>
    {
        #region Constructors
        public NumericValidator()
        {
            // The pattern matches any single digit anywhere in the text.
            Expression = new Regex(@"[0-9]");
            DefaultMessage = "Ce champs ne peut contenir que des chiffres";
        }
        #endregion

        #region Properties
        private Regex _expression;

        public Regex Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Test is pattern correspond to regex
        /// </summary>
        /// <param name="value">Pattern test</param>
        /// <returns>True if pattern correspond otherwise false</returns>
        public override bool Validate(int value)
        {
            // value.ToString() gives the decimal text of the int, using the current culture, for
            // example "-42".
            if (string.IsNullOrEmpty(value.ToString()))
                return false;

            if (Expression != null)
                return Expression.IsMatch(value.ToString());

            return false;
        }

        #endregion
    }
}
