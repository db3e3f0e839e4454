/*
 * Holds the fixed validation messages of the site model, each returned as a constant English text
 * by a read-only property.
 */
namespace Rennetix.Model.Base.Properties
{
    /// <summary>
    /// Validation messages of the site model.
    /// </summary>
    internal static class Strings
    {
        internal static string SiteModelBase_InvalidIpAddress
        {
            // The text is a literal, so it does not change with the current culture.
            get { return "The IP address of the site is not valid."; }
        }

        internal static string SiteModelBase_NAME_LENGTH
        {
            get { return "The name of the site must not be empty."; }
        }
    }
}
