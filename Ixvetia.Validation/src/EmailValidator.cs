/*
 * Checks an e-mail address against one anchored pattern: text without @ or whitespace, an @, then
 * a part that holds at least one dot. With AllowEmpty set, null or empty passes before the pattern
 * runs.
 */
using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of an e-mail address; an optional address may be left empty
    /// </summary>
    public class EmailValidator : RegexValidator
    {
        #region Constructors
        public EmailValidator() : this(false)
        {
        }

        public EmailValidator(bool allowEmpty)
        {
            AllowEmpty = allowEmpty;
            Expression = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
            DefaultMessage = "L'adresse e-mail n'est pas valide";
        }
        #endregion

        #region Properties
        public bool AllowEmpty { get; private set; }
        #endregion

        #region Methods
        public override bool Validate(string value)
        {
            if (AllowEmpty && string.IsNullOrEmpty(value))
                return true;
            return base.Validate(value);
        }
        #endregion
    }
}
