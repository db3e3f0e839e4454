namespace Rennetix.Services
{
    /// <summary>
    /// Language of the HMI
    /// </summary>
    public enum HMILanguage : int
    {
        /// <summary>
        /// English
        /// </summary>
        English = 0,

        /// <summary>
        /// French
        /// </summary>
        French = 1
    }
}
