/*
 * Holds the SNTP server configuration section as serializable data members: activation, server
 * address and port, cyclic times for gateway and slaves, the gateway time zone in two forms, and
 * daylight saving. The constructor builds AvailableTimeZone, a list of 34 EnumValue entries that
 * pair the indices 0 to 33 with string ids made from the "DateTimeZone_" prefix and a DateTimeZone
 * member name. InitializeValidation adds an IP rule and three 0 to 65535 range rules to the
 * inherited ValidationManager after the base rules. The section has no text form of its own: Value
 * is always empty, and so is ToFormattedString.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// SNTP server config.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CSectionContentSNTPServerG50 : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentSNTPServer, Rennetix.Services.ICfgSectionSNTPServer, Rennetix.Services.ICfgSection, Rennetix.Services.IValue
    {
        /// <summary>
        /// Activation, slave time update and daylight saving all share the DHCP type.
        /// </summary>
        private DHCP activation;

        /// <summary>
        /// Kept as a plain string; the setter accepts anything, and its format is checked only by
        /// the IPValidator rule registered in InitializeValidation.
        /// </summary>
        private string _SNTPServerIPAddress;

        /// <summary>
        /// Port and both cyclic times are plain ints whose setters take any value; the 0 to 65535
        /// limits come only from the validation rules.
        /// </summary>
        private int _SNTPServerPort;

        private DHCP slaveTimeUpdate;

        private int _GatewayCyclicTime;

        private int _SlaveCyclicTime;

        /// <summary>
        /// The gateway zone is held both as a DateTimeZone and as a DateTimeZoneGMT; the two fields
        /// are independent and nothing here keeps them consistent.
        /// </summary>
        private DateTimeZone _GatewayTimeZone;

        private DateTimeZoneGMT _GatewayGMTTimeZone;

        private DHCP dayLightSavingTime;

        /// <summary>
        /// Filled by the constructor, but the public setter can replace it, null included.
        /// </summary>
        private System.Collections.Generic.IList<EnumValue> availableTimeZone;

        /// <summary>
        /// A field initializer, so it is set before the constructor body calls
        /// AssignAvailableTimeZone. Each id is this prefix plus the member name, e.g. UTCPlus5And45
        /// gives "DateTimeZone_UTCPlus5And45".
        /// </summary>
        string TimeZoneStr = "DateTimeZone_";

        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentSNTPServerG50()
        {
            // Every new instance gets its own freshly built list, so instances never share one
            // list.
            AssignAvailableTimeZone();
        }

        
        /// <summary>
        /// Activation
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DHCP Activation
        {
            get
            {
                return this.activation;
            }
            set
            {
                this.activation = value;

            }
        }

        
        /// <summary>
        /// SNTP Server IP Address
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SNTPServerIPAddress
        {
            get
            {
                return this._SNTPServerIPAddress;
            }
            set
            {
                this._SNTPServerIPAddress = value;

            }
        }

        
        /// <summary>
        /// SNTP Server port
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SNTPServerPort
        {
            get
            {
                return this._SNTPServerPort;
            }
            set
            {
                this._SNTPServerPort = value;

            }
        }

        
        /// <summary>
        /// Slave time update
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DHCP SlaveTimeUpdate
        {
            get
            {
                return this.slaveTimeUpdate;
            }
            set
            {
                this.slaveTimeUpdate = value;

            }
        }

        
        /// <summary>
        /// Gateway cyclic time
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int GatewayCyclicTime
        {
            get
            {
                return this._GatewayCyclicTime;
            }
            set
            {
                this._GatewayCyclicTime = value;

            }
        }

        
        /// <summary>
        /// Slave Cyclic Time
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SlaveCyclicTime
        {
            get
            {
                return this._SlaveCyclicTime;
            }
            set
            {
                this._SlaveCyclicTime = value;

            }
        }

        
        /// <summary>
        /// Gateway time zone 
        /// </summary>
        [AttrJBusVersionDependent]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTimeZone GatewayTimeZone
        {
            get
            {
                return this._GatewayTimeZone;
            }
            // The setter does no version check, even though the property carries
            // AttrJBusVersionDependent.
            set
            {
                this._GatewayTimeZone = value;

            }
        }

        
        /// <summary>
        /// Gateway GMT time zone
        /// </summary>
        [AttrJBusVersionDependent]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTimeZoneGMT GatewayGMTTimeZone
        {
            get
            {
                return this._GatewayGMTTimeZone;
            }
            set
            {
                this._GatewayGMTTimeZone = value;

            }
        }

        /// <summary>
        /// Daylight Saving time
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [AttrJBusVersionDependent]
        public DHCP DayLightSavingTime
        {
            get
            {
                return this.dayLightSavingTime;
            }
            set
            {
                this.dayLightSavingTime = value;

            }
        }

        /// <summary>
        /// List of Available Time Zone
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]      
        public System.Collections.Generic.IList<EnumValue> AvailableTimeZone
        {
            get
            {
                return this.availableTimeZone;
            }
            set
            {
                this.availableTimeZone = value;
            }
        }

        /// <summary>
        /// Each Value is a literal index written by hand rather than the DateTimeZone member's own
        /// number. Inserting an entry therefore means renumbering every entry after it to keep the
        /// indices 0 to 33 contiguous.
        /// </summary>
        private void AssignAvailableTimeZone()
        {
            // Creates a new list rather than clearing one, so any list assigned earlier through
            // the property is dropped.
            AvailableTimeZone = new System.Collections.Generic.List<EnumValue>();
            this.AvailableTimeZone.Add(new EnumValue() { Value = 0, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus12.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 1, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus11.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 2, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus10.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 3, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus9.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 4, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus8.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 5, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus7.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 6, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus6.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 7, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus5.ToString() });
            // Fractional zones sit in order among the whole hours, e.g. UTCMinus4AndHalf at index
            // 8, between UTCMinus5 (7) and UTCMinus4 (9).
            this.AvailableTimeZone.Add(new EnumValue() { Value = 8, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4AndHalf.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 9, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 10, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3AndHalf.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 11, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 12, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus2.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 13, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus1.ToString() });
            // UTC sits at index 14, after the 14 negative offsets at indices 0 to 13.
            this.AvailableTimeZone.Add(new EnumValue() { Value = 14, EnumStringId = TimeZoneStr + DateTimeZone.UTC.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 15, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus1.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 16, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus2.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 17, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 18, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3AndHalf.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 19, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 20, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4AndHalf.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 21, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 22, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5AndHalf.ToString() });
            // Quarter-hour zone at index 23, between UTCPlus5AndHalf (22) and UTCPlus6 (24).
            this.AvailableTimeZone.Add(new EnumValue() { Value = 23, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5And45.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 24, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 25, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6AndHalf.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 26, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus7.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 27, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus8.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 28, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 29, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9AndHalf.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 30, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus10.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 31, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus11.ToString() });
            this.AvailableTimeZone.Add(new EnumValue() { Value = 32, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus12.ToString() });
            // Last entry, index 33; the positive offsets from UTCPlus1 to here fill 19 entries,
            // indices 15 to 33.
            this.AvailableTimeZone.Add(new EnumValue() { Value = 33, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus13.ToString() });
        }

        /// <summary>
        /// Used to add validation rules to properties
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules are registered first, then the rules for this section's own properties
            // are added.
            base.InitializeValidation();

            // IP format rule on the server address, passed an empty list of message arguments.
            ValidationManager.SetRuleFor(() => SNTPServerIPAddress, new Ixvetia.Validation.IPValidator(), "ValidationFieldIPAddress", new System.Collections.Generic.List<string>());
            // The bounds 0 and 65535 appear twice, in the validator and again as strings for the
            // error message, so changing the range means changing both.
            ValidationManager.SetRuleFor(() => SlaveCyclicTime, new Ixvetia.Validation.RangeValidator<int>(0, 65535), "SlaveCyclicTimeErrorMessage"
            , new System.Collections.Generic.List<string> { 0.ToString()
                        , 65535.ToString() } );
            // Same 0 to 65535 rule and message arguments as the slave cyclic time, under its own
            // message id.
            ValidationManager.SetRuleFor(() => GatewayCyclicTime,
                new Ixvetia.Validation.RangeValidator<int>(0, 65535), "GatewayCyclicTimeErrorMessage"
            , new System.Collections.Generic.List<string> { 0.ToString()
                        , 65535.ToString() });
            // The port uses the same 0 to 65535 limits, so port 0 passes this rule.
            ValidationManager.SetRuleFor(() => SNTPServerPort,
                new Ixvetia.Validation.RangeValidator<int>(0, 65535)
                , "SNTPServerPortErrorMessage"
                , new System.Collections.Generic.List<string> { 0.ToString()
                        , 65535.ToString()
                 });
        }

        /// <summary>
        /// Value
        /// </summary>
        public override string Value
        {
            get
            {
                // ToString with InvariantCulture on an empty string returns it unchanged, so Value
                // is always empty.
                System.String buffer = System.String.Empty;
                return buffer.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
        
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Ignores format and provider and returns the empty Value.
            return this.Value;
        }
    }
}
