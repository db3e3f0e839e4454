/*
 * Serializable record of the JBus version range for a property and whether that property is
 * supported by the version of the current configuration. The range and the flag are separate
 * settable data members, and nothing in this class derives the flag from the range; a caller has
 * to set it.
 */
namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CPropertyDependencyItem
    {
        private double minJbusVersion;

        private double maxJbusVersion;

        private bool isSupportedInCurrentVersion;

        public CPropertyDependencyItem()
        {
            // All three values start explicitly at their defaults, a range of 0.0 to 0.0 and not
            // supported, so a new item reads as unsupported until a caller sets the flag.
            MinJbusVersion = 0.0;
            MaxJbusVersion = 0.0;
            IsSupportedInCurrentVersion = false;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double MinJbusVersion
        {
            get
            {
                return this.minJbusVersion;
            }
            set
            {
                this.minJbusVersion = value;

            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double MaxJbusVersion
        {
            get
            {
                return this.maxJbusVersion;
            }
            set
            {
                this.maxJbusVersion = value;

            }
        }

        /// <summary>
        ///indicate if this property is supported by the jbus version of the current config
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool IsSupportedInCurrentVersion
        {
            get
            {
                return this.isSupportedInCurrentVersion;
            }
            set
            {
                this.isSupportedInCurrentVersion = value;

            }
        }
    }
}
