/*
 * Validates strings against a fixed two-part pattern through the inherited regex check.
 */
using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of string
    /// </summary>
    public class StringValidator : RegexValidator
    {
        #region Constructors
        public StringValidator()
        {
            // Each half is a character run or a lone bracket, so "<abc" matches.
            Expression = new Regex(@"^([0-9a-zA-Z\s_-éè']*|<{1})([0-9a-zA-Z\s_-]*|>{1})$");
            DefaultMessage = "Le format de la chaine n'est pas valide";
        }
        #endregion
    }
}
