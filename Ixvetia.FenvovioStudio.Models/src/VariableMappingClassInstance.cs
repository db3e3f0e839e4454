namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    #region Classes

    /// <summary>
    /// Class VariableMappingClassInstance.
    /// </summary>
    [DataContract]
    public class VariableMappingClassInstance : ClassInstance
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier variable.
        /// </summary>
        [DataMember]
        public string IdVariable { get; set; }

        #endregion
    }

    #endregion
}
