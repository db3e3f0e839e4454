/*
 * Defines serializable value types for a services layer. These cover data attached to log messages
 * for system alarms, lists of alarms and alarm statuses, analog meter and output state, amounts in
 * ampere-hours, percentages and counts, and a parameter that holds channel numbers. Each class
 * derived from CValue overrides Value, DefaultUnit and ToFormattedString so callers can show it as
 * text with a unit. The list wrappers create an empty list in their constructor and expose it
 * through a settable DataMember property. Their formatting ignores format and provider, while the
 * scalar types render Value in the invariant culture and let ToFormattedString apply the caller's
 * culture.
 */
namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    #region System

    /// <summary>
    /// Specific data for <see cref="SystemAlarmType"/>.MacAdressNotSet
    /// Associated to a Log message
    /// </summary>
    [DataContract]
    public class CSystemMACAddressNotSetSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The three flags and the slave ID are stored independently, so a caller may set any
        /// combination of them in one log entry.
        /// </summary>
        private bool isMACAddressNotSet;

        private bool isNetIdNotSet;

        private bool isSalveAddressNotSet;

        private int firstSlaveIDToUpgrade;

        /// <summary>
        /// There is no parameterless constructor, so every creator must supply all four values,
        /// which are stored as given without range checks.
        /// </summary>
        public CSystemMACAddressNotSetSpecificData(bool isMACAddressNotSet, bool isNetIdNotSet, bool isSalveAddressNotSet, int firstSlaveIDToUpgrade)
        {
            this.IsMACAddressNotSet = isMACAddressNotSet;
            this.IsNetIdNotSet = isNetIdNotSet;
            this.IsSalveAddressNotSet = isSalveAddressNotSet;
            this.FirstSlaveIDToUpgrade = firstSlaveIDToUpgrade;
        }

        [DataMember]
        public bool IsMACAddressNotSet
        {
            get { return this.isMACAddressNotSet; }
            set { this.isMACAddressNotSet = value; }
        }

        [DataMember]
        public bool IsNetIdNotSet
        {
            get { return this.isNetIdNotSet; }
            set { this.isNetIdNotSet = value; }
        }

        [DataMember]
        public bool IsSalveAddressNotSet
        {
            get { return this.isSalveAddressNotSet; }
            set { this.isSalveAddressNotSet = value; }
        }

        [DataMember]
        public int FirstSlaveIDToUpgrade
        {
            get { return this.firstSlaveIDToUpgrade; }
            set { this.firstSlaveIDToUpgrade = value; }
        }
    }
    /// <summary>
    /// Specific data for <see cref="SystemAlarmType"/>.PrimSettings
    /// Associated to a Log message
    /// </summary>
    [DataContract]
    public class CSystemPrimSettingsAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        private int lineNumber;

        /// <summary>
        /// The alarm type and both delays go to CCommonSystemAlarmSpecificData; this class keeps
        /// only the line number, which is not validated.
        /// </summary>
        public CSystemPrimSettingsAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay, int lineNumber)
            : base(alarmType, startupDelay, dropoutDelay)
        {
            this.LineNumber = lineNumber;
        }

        [DataMember]
        public int LineNumber
        {
            get { return this.lineNumber; }

            set { this.lineNumber = value; }
        }
    }

    /// <summary>
    /// Specific data for alarm SystemAlarmType.RTCBackupBattery
    /// Associated to a log message
    /// </summary>
    [DataContract]
    public class CSystemRTCBackupBatteryAlarmSpecificData : CSpecificDataLogBase
    {
        private double batteryVoltage;

        /// <summary>
        /// The voltage is stored as given; no unit conversion or range check is applied here.
        /// </summary>
        public CSystemRTCBackupBatteryAlarmSpecificData(double batteryVoltage)
        {
            this.BatteryVoltage = batteryVoltage;
        }

        [DataMember]
        public double BatteryVoltage
        {
            get { return this.batteryVoltage; }
            set { this.batteryVoltage = value; }
        }
    }

    /// <summary>
    /// Specific data for alarm associated to SystemAlarmType.SlaveNotResponding
    /// Associated to a log message
    /// </summary>
    [DataContract]
    public class CSystemSlaveNotRespondingSpecificData : CSpecificDataLogBase
    {
        private int numberOfSlavesOnError;

        /// <summary>
        /// The count is stored as given, so zero or negative values are accepted.
        /// </summary>
        public CSystemSlaveNotRespondingSpecificData(int numberOfSlaveOnError)
        {
            this.NumberOfSlavesOnError = numberOfSlaveOnError;
        }

        [DataMember]
        public int NumberOfSlavesOnError
        {
            get { return this.numberOfSlavesOnError; }
            set { this.numberOfSlavesOnError = value; }
        }
    }
    #endregion

    #region Alarm.Soap

    [DataContract]
    public class CAlarms : CValue, IAlarms
    {
        private System.Collections.Generic.List<IAlarm> m_alarms;

        /// <summary>
        /// Starting with an empty list means Alarms is non-null on a newly constructed object; the
        /// setter can still replace it with null, and Value would then throw.
        /// </summary>
        public CAlarms()
        {
            m_alarms = new System.Collections.Generic.List<IAlarm>();
        }

        [DataMember]
        public System.Collections.Generic.List<IAlarm> Alarms
        {
            get { return this.m_alarms; }
            set { this.m_alarms = value; }
        }

        #region IValue Members

        public override string Value
        {
            get { return Alarms.ToString(); }
        }

        /// <summary>
        /// Ignores both format and provider and returns Value unchanged, so the text is the same in
        /// every culture.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// A list of alarms carries no unit, so an empty string is reported.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion
    }

    [DataContract]
    public class CAlarmsStatus : CValue, IAlarmsStatus
    {
        private System.Collections.Generic.List<IAlarmStatus> m_alarmsStatus;

        public CAlarmsStatus()
        {
            // Value reads the field rather than the AlarmsStatus property, but both refer to this
            // same list.
            m_alarmsStatus = new System.Collections.Generic.List<IAlarmStatus>();
        }

        #region IValue Members

        public override string Value
        {
            get { return m_alarmsStatus.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

        #region IAlarmsStatus Members

        /// <summary>
        /// Assigning a new list also changes what Value reads, because both go through
        /// m_alarmsStatus.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<IAlarmStatus> AlarmsStatus
        {
            get
            {
                return m_alarmsStatus;
            }

            set
            {
                m_alarmsStatus = value;
            }
        }
        #endregion
    }

    #endregion

    #region Alarm.Service

    [DataContract]
    public class CBasicAlarms : CValue, Rennetix.Services.Alarm.IBasicAlarms
    {
        private System.Collections.Generic.List<IBasicAlarm> m_alarms;

        public CBasicAlarms()
        {
            // Same pattern as CAlarms: an empty list here, replaceable through Alarms.
            m_alarms = new System.Collections.Generic.List<IBasicAlarm>();
        }

        #region IBasicAlarms Members

        [DataMember]
        public System.Collections.Generic.List<IBasicAlarm> Alarms
        {
            get { return m_alarms; }
            set { m_alarms = value; }
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            get { return Alarms.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion
    }


    [DataContract]
    public class CCustomAlarms : CValue, Rennetix.Services.Alarm.ICustomAlarms
    {
        private System.Collections.Generic.List<ICustomAlarm> m_CustomAlarms;

        public CCustomAlarms()
        {
            // The list starts empty; Value and the CustomAlarms property both read m_CustomAlarms,
            // so replacing it through the setter changes both.
            m_CustomAlarms = new System.Collections.Generic.List<ICustomAlarm>();
        }
        #region ICustomAlarms Members

        [DataMember]
        public System.Collections.Generic.List<ICustomAlarm> CustomAlarms
        {
            get
            {
                return this.m_CustomAlarms;
            }
            set
            {
                this.m_CustomAlarms = value;
            }
        }

        #endregion

        #region IValue Members
        public override string Value
        {
            get { return m_CustomAlarms.ToString(); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion
    }


    [DataContract]
    public class CThresholdAlarms : CValue, Rennetix.Services.Alarm.IThresholdAlarms
    {
        private System.Collections.Generic.List<IThresholdAlarm> m_thresholdAlarms;

        public CThresholdAlarms()
        {
            // The list starts empty and can be replaced through ThresholdAlarms, which Value then
            // reads.
            m_thresholdAlarms = new System.Collections.Generic.List<IThresholdAlarm>();
        }
        #region IThresholdAlarms Members
        
        [DataMember]
        public System.Collections.Generic.List<IThresholdAlarm> ThresholdAlarms
        {
            get { return m_thresholdAlarms; }
            set { m_thresholdAlarms = value; }
        }

        #endregion

        #region IValue Members
        public override string Value
        {
            get { return m_thresholdAlarms.ToString(); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion
    }
    #endregion

    #region States

    [DataContract]
    public class CAnalogicMeter : CValue, IAnalogicMeter
    {
        /// <summary>
        /// Enable, MinimumValue and MaximumValue are carried only as data. Value and
        /// ToFormattedString use AbsoluteValue alone, so a disabled meter or a value outside the
        /// min–max range is still reported unchanged.
        /// </summary>
        private bool enable;
        private double absoluteValue;
        private AnalogicalIOUnit unit;
        private double minimumValue;
        private double maximumValue;

        [DataMember]
        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        [DataMember]
        public double AbsoluteValue
        {
            get { return absoluteValue; }
            set { absoluteValue = value; }
        }

        [DataMember]
        public AnalogicalIOUnit Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        [DataMember]
        public double MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        [DataMember]
        public double MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        #region IValue Members

        public override string Value
        {
            // The invariant culture fixes the decimal separator, so 3.5 renders as "3.5" on every
            // machine.
            get { return AbsoluteValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            // Enum.ToString gives the member's name, or its number if the value matches no named
            // member.
            get { return Unit.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Unlike Value, this honours the caller's culture: 3.5 with format "F2" and a French
            // culture gives "3,50".
            return AbsoluteValue.ToString(format, provider);
        }


        #endregion
    }

    [DataContract]
    public class CAnalogicMeters : CValue, IAnalogicMeters
    {
        private System.Collections.Generic.List<IAnalogicMeter> meters;

        public CAnalogicMeters()
        {
            this.Meters = new System.Collections.Generic.List<IAnalogicMeter>();
        }

        /// <summary>
        /// Chaining to this() first makes Meters an empty list. MaxMeters is only recorded; nothing
        /// here limits how many meters are added.
        /// </summary>
        public CAnalogicMeters(int maxMeters) : this()
        {
            this.MaxMeters = maxMeters;
        }

        [DataMember]
        public System.Collections.Generic.List<IAnalogicMeter> Meters
        {
            get { return meters; }
            set { meters = value; }
        }

        /// <summary>
        /// Stays zero when the parameterless constructor is used.
        /// </summary>
        [DataMember]
        public int MaxMeters { get; set; }
        #region IValue Members

        public override string Value
        {
            get { return Meters.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion
    }

    [DataContract]
    public class CAnalogicOutput : CValue, IAnalogicOutput
    {
        private AnalogicalIOUnit unit;
        private AnalogicalOutputType type;
        private string name;

        [DataMember]
        public AnalogicalIOUnit Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        [DataMember]
        public AnalogicalOutputType Type
        {
            get { return type; }
            set { type = value; }
        }

        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Backed by the field declared just below; use the property and field names as they stand.
        /// </summary>
        [DataMember]
        public long SeviceId
        {
            get { return sevice; }
            set { sevice = value; }
        }

        private long sevice;

        #region IValue Members

        /// <summary>
        /// No measured value is held, so Value and ToFormattedString both return an empty string
        /// while DefaultUnit still reports the unit name.
        /// </summary>
        public override string Value
        {
            get { return string.Empty; }
        }

        public override string DefaultUnit
        {
            get { return Unit.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return string.Empty;
        }

        #endregion
    }

    [DataContract]
    public class CAnalogicOutputs : CValue, Rennetix.Services.States.IAnalogicOutputMeters
    {
        private System.Collections.Generic.List<IAnalogicOutput> outputMeters;

        public CAnalogicOutputs()
        {
            // Set through the property, so OutputMeters is an empty list right after construction.
            this.OutputMeters = new System.Collections.Generic.List<IAnalogicOutput>();
        }

        [DataMember]
        public System.Collections.Generic.List<IAnalogicOutput> OutputMeters
        {
            get { return outputMeters; }
            set { outputMeters = value; }
        }

        #region IValue Members

        public override string Value
        {
            get { return OutputMeters.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion
    }
    #endregion

    #region IO

    [DataContract]
    public class CAh : CValue, IAh
    {
        /// <summary>
        /// Protected, so subclasses can read or write the amount directly without going through the
        /// Ah property.
        /// </summary>
        protected double m_Ah;

        /// <summary>
        /// Leaves m_Ah at its default of 0.
        /// </summary>
        public CAh()
        {
        }

        public CAh(double ah)
        {
            this.m_Ah = ah;
        }

        public override string Value
        {
            // Invariant culture: 12.5 Ah renders as "12.5", and the unit comes separately from
            // DefaultUnit.
            get { return Ah.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return "Ah"; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Uses the caller's culture: 12.5 with "F1" and a French culture gives "12,5".
            return Ah.ToString(format, provider);
        }

        [DataMember]
        public double Ah
        {
            get { return this.m_Ah; }
            set { this.m_Ah = value; }
        }
    }
    #endregion

    #region MISC

    /// <summary>
    /// describes a value in percentage
    /// </summary>
    [DataContract]
    public class CPercentage : CValue, IPercentage
    {
        protected double m_Percentage;

        public CPercentage()
        {
        }

        /// <summary>
        /// The chained empty constructor does nothing, so the only effect is storing the
        /// percentage.
        /// </summary>
        public CPercentage(double percentage)
            : this()
        {
            m_Percentage = percentage;
        }

        public override string Value
        {
            // The number is not scaled: 50 renders as "50" and 0.5 as "0.5"; the "%" sign comes
            // only from DefaultUnit.
            get { return Percentage.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return "%"; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The standard "P" format multiplies by 100, so a stored 50 with "P" in the invariant
            // culture gives "5,000.00 %".
            return Percentage.ToString(format, provider);
        }

        /// <summary>
        /// GIVES THE value in percentage 
        /// </summary>
        [DataMember]
        public double Percentage
        {
            get { return m_Percentage; }
            set { m_Percentage = value; }
        }
    }
    #endregion

    #region Params


    [DataContract]
    public class CChannelNumberList : CParam
    {
        private System.Collections.Generic.List<int> m_ChannelNumberList;

        /// <summary>
        /// Leaves ChannelNumberList null until a caller or a deserializer sets it.
        /// </summary>
        public CChannelNumberList()
            : base()
        { }

        [DataMember]
        public System.Collections.Generic.List<int> ChannelNumberList
        {
            get { return m_ChannelNumberList; }
            set { m_ChannelNumberList = value; }
        }

        /// <summary>
        /// Lists match only when both hold the same channel numbers in the same order; two empty
        /// lists match. A null ChannelNumberList on either side throws when Count is read.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool b = false;
            // A successful is check already rules out null, so the as cast and null test that
            // follow always succeed.
            if (obj is CChannelNumberList)
            {
                CChannelNumberList list = obj as CChannelNumberList;
                if (list != null)
                {
                    // Comparing the counts first keeps the index loop inside both lists; lists of
                    // different length fall through with b still false.
                    if (list.ChannelNumberList.Count == this.ChannelNumberList.Count)
                    {
                        // b is set true before the loop, so equal-length lists pass unless some
                        // position differs. For example, [1,2] against [1,3] sets b false at index
                        // 1 and stops.
                        b = true;
                        for (int i = 0; i < list.ChannelNumberList.Count; i++)
                        {
                            if (list.ChannelNumberList[i] == this.ChannelNumberList[i]) b = true;
                            else
                            {
                                b = false;
                                break;
                            }
                        }
                    }
                }
            }
            return b;
        }
    }

   

    [DataContract]
    public class CCount : CValue, ICount
    {
        /// <summary>
        /// Protected, so subclasses can set the count without going through the Count property.
        /// </summary>
        protected int count;

        [DataMember]
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from treating this getter-only text as data; only Count is
        /// marked as a DataMember.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get { return this.Count.ToString(CultureInfo.InvariantCulture); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // With format "N0" and the invariant culture, 1234 gives "1,234", while Value gives
            // "1234".
            return Count.ToString(format, provider);
        }
    }
    #endregion
}
