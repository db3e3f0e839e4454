namespace Rennetix.Services
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Records the range of Jbus versions in which a property is supported, and whether the
    /// connected device supports it.
    /// </summary>
    [DataContract]
    public class CPropertyDependencyItem
    {
        #region Constructors

        public CPropertyDependencyItem()
        {
            // Both bounds start at zero and the flag starts false, so an item whose fields are
            // never set reads as not supported.
            this.MinJbusVersion = 0.0;
            this.MaxJbusVersion = 0.0;
            this.IsSupportedInCurrentVersion = false;
        }

        #endregion

        /// <summary>
        /// Min Jbus version supported 
        /// </summary>
        [DataMember]
        public double MinJbusVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Max Jbus version supported 
        /// </summary>
        [DataMember]
        public double MaxJbusVersion
        {
            get;
            set;
        }

        /// <summary>
        /// True if supported in current version 
        /// </summary>
        [DataMember]
        public bool IsSupportedInCurrentVersion
        {
            get;
            set;
        }
    }
}
