/*
 * Serializable configuration section holding three pairs of a SynchroSource and an int period: for
 * devices, for the product histo logger, and for AVG top synchro. Only the AVG pair is marked
 * AttrJBusVersionDependent. InitializeValidation adds range rules for the first two periods after
 * the base rules, and the AVG period gets no rule. Value and ToFormattedString always give an
 * empty string.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// SNTP Top synchronisation sources.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CSectionContentSNTPTopSynchrosG50 : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentSNTPTopSynchro, Rennetix.Services.ICfgSectionSNTPServer, Rennetix.Services.ICfgSection, Rennetix.Services.IValue
    {
        /// <summary>
        /// Each source field is paired with the period field after it. The constructor sets
        /// nothing, so every field starts at default(SynchroSource) or 0.
        /// </summary>
        private SynchroSource _DevicesSynchronisation;

        private int _DevicesSynchronisationPeriod;

        private SynchroSource _ProductHistoLogger;

        private int _ProductHistoLoggerPeriod;

        private SynchroSource _AVGTopSynchroSource;

        /// <summary>
        /// No validation rule is registered for this period, so any int is accepted.
        /// </summary>
        private int _AVGTopSynchroPeriod;

        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentSNTPTopSynchrosG50()
        {
        }

        /// <summary>
        /// Apparatus synchronisation
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SynchroSource DevicesSynchronisation
        {
            get
            {
                return this._DevicesSynchronisation;
            }
            set
            {
                this._DevicesSynchronisation = value;

            }
        }
        
        /// <summary>
        /// Apparatus synchronisation period
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DevicesSynchronisationPeriod
        {
            get
            {
                return this._DevicesSynchronisationPeriod;
            }
            set
            {
                this._DevicesSynchronisationPeriod = value;

            }
        }
        
        /// <summary>
        /// Product histo logger synchronisation source
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SynchroSource ProductHistoLogger
        {
            get
            {
                return this._ProductHistoLogger;
            }
            set
            {
                this._ProductHistoLogger = value;

            }
        }

        /// <summary>
        /// Product histo logger period
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductHistoLoggerPeriod
        {
            get
            {
                return this._ProductHistoLoggerPeriod;
            }
            set
            {
                this._ProductHistoLoggerPeriod = value;

            }
        }
        
        /// <summary>
        /// AVG Top synchro source
        /// </summary>
        [AttrJBusVersionDependent]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SynchroSource AVGTopSynchroSource
        {
            get
            {
                return this._AVGTopSynchroSource;
            }
            set
            {
                this._AVGTopSynchroSource = value;

            }
        }
        
        /// <summary>
        /// AVG Top synchro period
        /// </summary>
        [AttrJBusVersionDependent]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AVGTopSynchroPeriod
        {
            get
            {
                return this._AVGTopSynchroPeriod;
            }
            set
            {
                this._AVGTopSynchroPeriod = value;

            }
        }

        /// <summary>
        /// Used to add validation rules to properties.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Device period limited to 0 to 65535, with the same bounds passed again as strings
            // for the error message.
            ValidationManager.SetRuleFor(() => DevicesSynchronisationPeriod,
                   new Ixvetia.Validation.RangeValidator<int>(0, 65535)
                   , "DevicesSynchronisationPeriodErrorMessage"
                   , new System.Collections.Generic.List<string> { 0.ToString()
                        , 65535.ToString() });

            // Unlike the device period, the lower bound here is 10, so the value 0 that a new
            // instance holds lies outside the range until it is set.
            ValidationManager.SetRuleFor(() => ProductHistoLoggerPeriod,
                   new Ixvetia.Validation.RangeValidator<int>(10, 65535)
                   , "ProductHistoLoggerPeriodErrorMessage"
                   , new System.Collections.Generic.List<string> { 10.ToString()
                        , 65535.ToString() });
        }

        /// <summary>
        /// Value
        /// </summary>
        public override string Value
        {
            get
            {
                System.String buffer = System.String.Empty;
                // An empty string formatted with InvariantCulture stays empty, so Value is always
                // empty.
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
