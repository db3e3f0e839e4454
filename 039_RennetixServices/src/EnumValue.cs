namespace Rennetix.Services

{
    /// <summary>
    /// An enum value is defined between a value and his string descrition to be displayed in the UI
    /// (A pair value-of-the-enumeration has one string and one int)
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class EnumValue
    {
        private int value;

        /// <summary>
        /// Key used to look up the display text; EnumString holds the resolved text.
        /// </summary>
        private string enumStringId;

        private string enumString;

        /// <summary>
        /// Constructor
        /// </summary>
        public EnumValue()
        {
            EnumString = string.Empty;
            EnumStringId = string.Empty;
        }
        
        /// <summary>
        /// Value of the enum
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;

            }
        }
        
        /// <summary>
        /// Enum identifier associated
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EnumStringId
        {
            get
            {
                return this.enumStringId;
            }
            set
            {
                this.enumStringId = value;

            }
        }
        
        /// <summary>
        /// String description of the enum value
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EnumString
        {
            get
            {
                return this.enumString;
            }
            set
            {
                this.enumString = value;

            }
        }
    }
}
