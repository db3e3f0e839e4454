namespace Ixvetia.FenvovioStudio.Models
{
   
    using System.Runtime.Serialization;

    #region Classes

    /// <summary>
    /// Class Validator.
    /// </summary>
    [DataContract]
    public class Validator
    {
    }

    /// <summary>
    /// Class ValidatorNumeric.
    /// </summary>
    /// <typeparam name="T">Type of validator</typeparam>
    [DataContract]
    public class ValidatorNumeric<T> : Validator
    {
        #region Properties

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        [DataMember]
        public T Max { get; set; }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>The minimum.</value>
        [DataMember]
        public T Min { get; set; }

        #endregion
    }

    /// <summary>
    /// Class ValidatorString.
    /// </summary>
    [DataContract]
    public class ValidatorString : Validator
    {
        #region Properties

        /// <summary>
        /// Gets or sets the regexp.
        /// </summary>
        /// <value>The regexp.</value>
        [DataMember]
        public string Regexp { get; set; }

        #endregion
    }

    #endregion
}
