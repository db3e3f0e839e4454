using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of string
    /// </summary>
    public class RegexValidator : ValidatorBase<string>
    {
        #region Constructors
        public RegexValidator()
        {
            // Expression starts null, so every value fails until a derived class or the caller
            // sets a pattern.
            DefaultMessage = "Ce champs n'est pas au bon format";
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
        public override bool Validate(string value)
        {
            // Null or empty input fails before the pattern is tried, even when the pattern would
            // accept an empty string.
            if (string.IsNullOrEmpty(value))
                return false;

            // IsMatch succeeds on a match anywhere in the string unless the pattern is anchored
            // with ^ and $.
            if (Expression != null)
                return Expression.IsMatch(value);

            return false;
        }

        #endregion
    }
}
