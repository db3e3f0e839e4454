using System.Text.RegularExpressions;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Validator of an IPv4 address in dotted notation
    /// </summary>
    public class IPValidator : RegexValidator
    {
        #region Constructors
        public IPValidator()
        {
            Expression = new Regex(@"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$");
            DefaultMessage = "L'adresse IP n'est pas valide";
        }
        #endregion
    }
}
