namespace Rennetix.Services
{
    /// <summary>
    /// RAS device type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CRASDeviceType : CValue, Rennetix.Services.Ident.IRASDeviceType, Rennetix.Services.IValue
    {
        private string _RASDeviceType;


        /// <summary>
        /// Constructor.
        /// </summary>
        public CRASDeviceType()
        {
            RASDeviceType = string.Empty;
        }

        /// <summary>
        /// Identification and device type.
        /// For RAS this is only the sub device type and must be retrieve by using the RAS id.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RASDeviceType
        {
            get
            {
                return this._RASDeviceType;
            }
            set
            {
                this._RASDeviceType = value;

            }
        }

        /// <summary>
        /// Value
        /// </summary>
        public override string Value
        {
            get
            {
                return RASDeviceType;
            }
        }

        /// <summary>
        /// Default Unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Format and provider are ignored; the raw sub type string is returned.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.RASDeviceType;
        }
    }
}
