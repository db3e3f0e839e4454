using Ixvetia.Framework.Extension;

namespace Rennetix.Services
{
    /// <summary>
    /// Enumerate to know is the head contains a specific setting or not.
    /// </summary>
    public enum IHeadSpecificSetting : int
    {
        /// <summary>
        /// Head without specifc setting.
        /// </summary>
        NotSpecific = 0,
        /// <summary>
        /// Head with specific setting.
        /// </summary>
        Specific = 1,
    }
}
