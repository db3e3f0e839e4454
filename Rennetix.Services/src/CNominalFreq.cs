using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;


namespace Rennetix.Services
{
    /// <summary>
    /// Wraps the nominal network frequency so it can be shown and serialized as a configuration
    /// value.
    /// </summary>
    [DataContract]
    public class CFreqNominal : CValue, IFreqNominal
    {
        /// <summary>
        /// Holds the nominal frequency
        /// </summary>
        private NominalB30Frequency m_nominalFreq;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CFreqNominal()
        {
        }

        /// <summary>
        /// Constructor with initialization
        /// </summary>
        /// <param name="nominalFreq"></param>
        public CFreqNominal(NominalB30Frequency nominalFreq)
        {
            this.m_nominalFreq = nominalFreq;
        }

        /// <summary>
        /// Gets the nominal frequency
        /// </summary>
        [DataMember]
        public NominalB30Frequency NominalFrequency
        {
            get
            {
                return m_nominalFreq;
            }
            set
            {
                m_nominalFreq = value;
            }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                // Only the underlying value 0 reads as "50". Every other enum value, including any
                // added later, reads as "60". The unit is in DefaultUnit, not in this string.
                return ((int)(m_nominalFreq) == 0) ? "50" : "60";
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return "Hz";
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            // Unlike Value, this renders the enum itself through the given format, so it can yield
            // a member name or number rather than "50" or "60".
            return this.m_nominalFreq.ToString(format, provider);
        }
    }


    /// <summary>
    /// Wraps the load type as a configuration value. Value gives the enum member name.
    /// </summary>
    [DataContract]
    public class CLoadType : CValue, ILoadType
    {
        /// <summary>
        /// Holds the LoadType
        /// </summary>
        private LoadType m_loadType;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CLoadType()
        {
        }

        /// <summary>
        /// Constructor with initialization
        /// </summary>
        /// <param name="loadType"></param>
        public CLoadType(LoadType loadType)
        {
            this.m_loadType = loadType;
        }

        /// <summary>
        /// Gets the load type
        /// </summary>
        [DataMember]
        public LoadType LoadType
        {
            get
            {
                return m_loadType;
            }
            set
            {
                m_loadType = value;
            }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                return m_loadType.ToString();
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            // The format string is an enum format, for example "G" for the name or "D" for the
            // number. The provider is passed through.
            return this.m_loadType.ToString(format, provider);
        }
    }

    /// <summary>
    /// Voltage Adaptor.
    /// </summary>
    [DataContract]
    public class CVoltageAdaptor : CValue, IVTpList
    {
        /// <summary>
        /// Holds the Voltage Adaptor
        /// </summary>
        private VoltageAdaptorDC m_voltageAdaptor;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CVoltageAdaptor()
        {
        }

        /// <summary>
        /// Constructor with initialization
        /// </summary>
        /// <param name="voltageadaptor"></param>
        public CVoltageAdaptor(VoltageAdaptorDC voltageadaptor)
        {
            this.m_voltageAdaptor = voltageadaptor;
        }

        /// <summary>
        /// Gets the Voltage Adaptor
        /// </summary>
        [DataMember]
        public VoltageAdaptorDC VoltageAdaptor
        {
            get
            {
                return m_voltageAdaptor;
            }
            set
            {
                m_voltageAdaptor = value;
            }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                return m_voltageAdaptor.ToString();
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            // The format string is an enum format, for example "G" for the name or "D" for the
            // number.
            return this.m_voltageAdaptor.ToString(format, provider);
        }
    }

    /// <summary>
    /// Wraps the network type as a configuration value. Value gives the enum member name.
    /// </summary>
    [DataContract]
    public class CNetworkType : CValue, INetworkType
    {
        /// <summary>
        /// Holds the NetworkType
        /// </summary>
        private NetworkB30Type m_networkType;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CNetworkType()
        {
        }

        /// <summary>
        /// Constructor with initialization
        /// </summary>
        /// <param name="networktype"></param>
        public CNetworkType(NetworkB30Type networktype)
        {
            this.m_networkType = networktype;
        }

        /// <summary>
        /// Gets the Network Type
        /// </summary>
        [DataMember]
        public NetworkB30Type NetworkType
        {
            get
            {
                return m_networkType;
            }
            set
            {
                m_networkType = value;
            }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                return m_networkType.ToString();
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return this.m_networkType.ToString(format, provider);
        }
    }


    /// <summary>
    /// Wraps the phase rotation as a configuration value. Value gives the enum member name.
    /// </summary>
    [DataContract]
    public class CPhaseRotation : CValue, IPhaseRotation
    {
        /// <summary>
        /// Holds the PhaseRotation
        /// </summary>
        private PhaseRotation m_phaseRotaion;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CPhaseRotation()
        {
        }

        /// <summary>
        /// Constructor with initialization
        /// </summary>
        /// <param name="phaseRotaion"></param>
        public CPhaseRotation(PhaseRotation phaseRotaion)
        {
            this.m_phaseRotaion = phaseRotaion;
        }

        /// <summary>
        /// Gets the Phase Rotation
        /// </summary>
        [DataMember]
        public PhaseRotation PhaseRotation
        {
            get { return m_phaseRotaion; }
            set { m_phaseRotaion = value; }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                return m_phaseRotaion.ToString();
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return this.m_phaseRotaion.ToString(format, provider);
        }
    }

    /// <summary>
    /// One trend entry, pairing a database service id with an occurrence item byte.
    /// </summary>
    [DataContract]
    public class CTrendConfig : CValue, ITrendConfig
    {
        #region Private Data
        private string m_serviceID;
        private byte m_occurenceItem;
        #endregion

        public CTrendConfig()
        {
        }

        /// <summary>
        /// Gets/sets database serviceid.
        /// </summary>
        [DataMember]
        public string ServiceId
        {
            get { return m_serviceID; }
            set { m_serviceID = value; }
        }

        /// <summary>
        /// Gets/sets time or action occurence item.
        /// </summary>
        [DataMember]
        public byte OccurenceItem
        {
            get { return m_occurenceItem; }
            set { m_occurenceItem = value; }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                // The invariant culture keeps the number free of local formatting. For example, an
                // item of 12 reads "12".
                return m_occurenceItem.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Uses byte numeric formats, for example "X2" turns 12 into "0C".
            return m_occurenceItem.ToString(format, provider);
        }
    }

    /// <summary>
    /// Holds the list of trend entries. The constructor starts it empty rather than null.
    /// </summary>
    [DataContract]
    public class CTrendsConfig : CValue, ITrendsConfig
    {


        public CTrendsConfig()
        {
            // Starts with an empty list so callers can add entries without a null check. A
            // deserialized instance gets whatever list the data holds.
            m_trendConfig = new List<ITrendConfig>();
        }

        #region Private data
        /// <summary>
        /// Trend configuration.
        /// </summary>
        private List<ITrendConfig> m_trendConfig;
        #endregion


        /// <summary>
        /// Gets/sets value.
        /// </summary>       
        [DataMember]
        public List<ITrendConfig> TrendsConfig
        {
            get { return m_trendConfig; }
            set { m_trendConfig = value; }
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                return m_trendConfig.ToString();
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        /// <summary>
        /// Get default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

    }


    /// <summary>
    /// Time zone section. It holds the chosen zone and the list of zones a user can pick from.
    /// </summary>
    [DataContract]
    public class CTimeZone : CCfgSectionContentBase, Setup.ITimeZone
    {
        /// <summary>
        /// Used for time collection.
        /// </summary>
        private string TimeZoneStr = "DateTimeZone_";

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CTimeZone()
        {
            // The list is filled on construction, so a new instance always offers all 34 entries.
            AssignAvailableTimeZone();
        }

        /// <summary>
        /// Gets/sets time zone.
        /// </summary>
        [DataMember]
        public DateTimeZone TimeZone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets available time zone.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableTimeZone
        {
            get;
            set;
        }

        /// <summary>
        /// Assign available time zone.
        /// </summary>
        private void AssignAvailableTimeZone()
        {
            // The list is rebuilt on each call. Value is the position in the list, 0 to 33 in
            // order from UTCMinus12 to UTCPlus13, so an insertion in the middle shifts every later
            // number.
            AvailableTimeZone = new List<EnumValue>();

            // Assign values.
            AvailableTimeZone.Add(new EnumValue() { Value = 0, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus12.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 1, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus11.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 2, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus10.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 3, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus9.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 4, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus8.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 5, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus7.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 6, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus6.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 7, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus5.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 8, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 9, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 10, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 11, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 12, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus2.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 13, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus1.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 14, EnumStringId = TimeZoneStr + DateTimeZone.UTC.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 15, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus1.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 16, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus2.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 17, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 18, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 19, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 20, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 21, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 22, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 23, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5And45.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 24, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 25, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 26, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus7.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 27, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus8.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 28, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 29, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 30, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus10.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 31, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus11.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 32, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus12.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 33, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus13.ToString() });
        }

        /// <summary>
        /// Gets the value 
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // This section has no scalar value, so the display string is always empty.
                return strValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default unit string 
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the formatted string of the value
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
