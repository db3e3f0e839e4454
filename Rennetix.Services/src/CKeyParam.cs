namespace Rennetix.Services
{
    /// <summary>
    /// Key Param Object Class
    /// </summary>
    public class CKeyParam: CParam
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CKeyParam"/> class.
        /// </summary>
        public CKeyParam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CKeyParam"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        public CKeyParam(string key)
        {
            // The key is stored without checks, so null or empty keys are accepted.
            this.Key = key;
        }

        /// <summary>
        /// Gets or sets the parameter key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; set; }
    }
}
