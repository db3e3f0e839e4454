using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of string
    /// </summary>
    public class DescriptionValidator : ValidatorBase<string>
    {
        #region Constructors
        public DescriptionValidator()
        {
            // This pattern lists characters that are forbidden, not allowed. Validate passes only
            // when none of them appears anywhere in the string.
            Expression = new Regex(@"[\\+?.\[\]\|\$\^\*\(\)]");
            DefaultMessage = "Le format de la chaine n'est pas valide";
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
        /// test is pattern correspond at regex
        /// </summary>
        /// <param name="value">pattern to test</param>
        /// <returns>True if pattern correspond of regex otherwise false</returns>
        public override bool Validate(string value)
        {
            // Null or empty text always fails, so this check also makes the field required.
            if(string.IsNullOrEmpty(value))
                return false;
            // The match is negated: a hit on any listed character means failure. Without a
            // pattern, every value fails.
            if (Expression != null)
                return !Expression.IsMatch(value);
            return false;
        }
        #endregion
    }
}
