/*
 * Accepts only capital A to Z, white space, underscores and hyphens; the inherited check rejects
 * null or empty strings before matching.
 */
using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of string
    /// </summary>
    public class CategoryKeyValidator : RegexValidator
    {
        #region Constructors
        public CategoryKeyValidator()
        {
            Expression = new Regex(@"^([A-Z\s_-]*)$");
            DefaultMessage = "Le format de la chaine n'est pas valide";
        }
        #endregion
    }
}
