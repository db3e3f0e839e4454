namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Rennetix.Validation;

    #region System

    /// <summary>
    /// Specific data for <see cref="SystemAlarmType"/>.MacAdressNotSet
    /// Associated to a Log message
    /// </summary>
    [DataContract]
    public class CSystemMACAddressNotSetSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Backing field for IsMACAddressNotSet, despite its different name.
        /// </summary>
        private bool isMACAddressNotSri;

        private bool isNetIdNotSet;

        private bool isSalveAddressNotSet;

        private int firstSlaveIDToUpgrade;

        /// <summary>
        /// Each argument goes through its property setter, so any logic later added to a setter
        /// also applies here.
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
            get { return this.isMACAddressNotSri; }
            set { this.isMACAddressNotSri = value; }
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
    /// Net rotation alarm data. It carries only the alarm type and the startup and dropout delays
    /// from the base class.
    /// </summary>
    [DataContract]
    public class CSystemNetRotationAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        public CSystemNetRotationAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        { }
    }
    /// <summary>
    /// Specific data for <see cref="SystemAlarmType"/>.PrimSettings
    /// Associated to a Log message
    /// </summary>
    [DataContract]
    public class CSystemPrimSettingsAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Line number of the settings alarm, stored as given with no range check.
        /// </summary>
        private int lineNumber;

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
        /// <summary>
        /// Voltage of the RTC backup battery, as reported with the log message.
        /// </summary>
        private double batteryVoltage;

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
        /// <summary>
        /// How many slaves failed to respond, stored without a check.
        /// </summary>
        private int numberOfSlavesOnError;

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

    /// <summary>
    /// The collection of full alarms. Its value text is the type name of the list.
    /// </summary>
    [DataContract]
    public class CAlarms : CValue, IAlarms
    {
        /// <summary>
        /// Created empty by the constructor. A deserialized or assigned value may replace it, null
        /// included.
        /// </summary>
        private System.Collections.Generic.List<IAlarm> m_alarms;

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
            // List<T>.ToString gives the type name of the list, not its contents. The same holds
            // for the other collection wrappers in this file.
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

    /// <summary>
    /// The collection of alarm statuses. It is created empty.
    /// </summary>
    [DataContract]
    public class CAlarmsStatus : CValue, IAlarmsStatus
    {
        private System.Collections.Generic.List<IAlarmStatus> m_alarmsStatus;

        public CAlarmsStatus()
        {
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

    /// <summary>
    /// Wraps one AlarmStatus enum value. The default constructor leaves it at the enum's default
    /// value.
    /// </summary>
    [DataContract]
    public class CAlarmStatus : CValue, IAlarmStatus
    {
        private AlarmStatus m_alarmStatus;

        public CAlarmStatus()
        {
        }

        public CAlarmStatus(AlarmStatus alarmStatus)
        {
            m_alarmStatus = alarmStatus;
        }

        #region IAlarmStatus Members

        [DataMember]
        public AlarmStatus AlarmStatus
        {
            get
            {
                return m_alarmStatus;
            }

            set
            {
                m_alarmStatus = value;
            }
        }
        #endregion

        #region IValue Members

        public override string Value
        {
            get { return m_alarmStatus.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The enum is formatted with the format string. The provider is passed as well, and
            // the argument shown is meant for a format provider.
            return m_alarmStatus.ToString(format, provider);
        }
        #endregion
    }
    #endregion

    #region Alarm.Service
    /// <summary>
    /// An alarm reduced to its id and an on/off status. Its value text is the status.
    /// </summary>
    [DataContract]
    public class CBasicAlarm : CValue, IBasicAlarm
    {
        private string m_alarmID;

        private bool m_status;

        public CBasicAlarm()
        {

        }

        #region IBasicAlarmStatus Members

        [DataMember]
        public string AlarmID
        {
            get
            {
                return m_alarmID;
            }

            set
            {
                m_alarmID = value;
            }
        }

        [DataMember]
        public bool Status
        {
            get
            {
                return m_status;
            }

            set
            {
                m_status = value;
            }
        }
        #endregion

        #region IValue Members

        public override string Value
        {
            // The invariant culture keeps the text the same on every client, as "True" or "False".
            get { return m_status.ToString(CultureInfo.InvariantCulture); }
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

    /// <summary>
    /// A collection of basic alarms, created empty.
    /// </summary>
    [DataContract]
    public class CBasicAlarms : CValue, Rennetix.Services.Alarm.IBasicAlarms
    {
        private System.Collections.Generic.List<IBasicAlarm> m_alarms;

        public CBasicAlarms()
        {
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

    /// <summary>
    /// A custom alarm reported by the service. It does not derive from CValue, so it provides its
    /// own value, unit and formatting members.
    /// </summary>
    [DataContract]
    public class CCustomAlarm : Rennetix.Services.Alarm.ICustomAlarm
    {
        private string m_alarmID;
        private ALARM_TYPE m_alarmType;
        private ALARM_SEVERITY m_alarmSeverity;
        private ALARM_STATUS m_alarmStatus;
        private ALARM_VERIFIED m_alarmVerification;
        private DateTime m_startDate;
        private TimeSpan m_duration;

        public CCustomAlarm()
        {
        }

        #region ICustomAlarm Members

        [DataMember]
        public string AlarmId
        {
            get
            {
                return this.m_alarmID;
            }
            set
            {
                this.m_alarmID = value;
            }
        }
        [DataMember]
        public ALARM_TYPE AlarmType
        {
            get
            {
                return this.m_alarmType;
            }
            set
            {
                this.m_alarmType = value;
            }
        }
        [DataMember]
        public ALARM_SEVERITY AlarmSeverity
        {
            get
            {
                return this.m_alarmSeverity;
            }
            set
            {
                this.m_alarmSeverity = value;
            }
        }
        [DataMember]
        public ALARM_STATUS AlarmStatus
        {
            get
            {
                return this.m_alarmStatus;
            }
            set
            {
                this.m_alarmStatus = value;
            }
        }
        [DataMember]
        public ALARM_VERIFIED AlarmVerification
        {
            get
            {
                return this.m_alarmVerification;
            }
            set
            {
                this.m_alarmVerification = value;
            }
        }
        [DataMember]
        public DateTime StartDate
        {
            get
            {
                return this.m_startDate;
            }
            set
            {
                this.m_startDate = value;
            }
        }
        [DataMember]
        public TimeSpan Duration
        {
            get
            {
                return this.m_duration;
            }
            set
            {
                this.m_duration = value;
            }
        }

        #endregion

        #region IFormattable Members

        public string Value
        {
            // Throws when AlarmId has not been set, because the field starts out null.
            get { return AlarmId.ToString(); }
        }

        public string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// The start date of the alarm serves as its last update date.
        /// </summary>
        public DateTime LastUpdateDate
        {
            get { return StartDate; }
        }

        public string ServiceTypeFullName
        {
            get { return ""; }
        }

        /// <summary>
        /// The overloads without arguments fill in "G" and the current culture. Every path ends in
        /// the four-argument overload, which returns Value without applying the format.
        /// </summary>
        public virtual string ToFormattedString()
        {
            return ToFormattedString("G");
        }

        public virtual string ToFormattedString(string format)
        {
            return ToFormattedString(format, NumberFormatInfo.CurrentInfo);
        }

        public virtual string ToFormattedString(IFormatProvider provider)
        {
            return ToFormattedString("G", provider);
        }

        /// <summary>
        /// Format and provider are not used. The text is always the alarm id.
        /// </summary>
        public string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion
    }

    /// <summary>
    /// A collection of custom alarms, created empty.
    /// </summary>
    [DataContract]
    public class CCustomAlarms : CValue, Rennetix.Services.Alarm.ICustomAlarms
    {
        private System.Collections.Generic.List<Rennetix.Services.Alarm.ICustomAlarm> m_CustomAlarms;

        public CCustomAlarms()
        {
            m_CustomAlarms = new System.Collections.Generic.List<ICustomAlarm>();
        }
        #region ICustomAlarms Members

        [DataMember]
        public System.Collections.Generic.List<Rennetix.Services.Alarm.ICustomAlarm> CustomAlarms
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

    /// <summary>
    /// A threshold alarm. It carries current, upper and lower threshold values together with
    /// hysteresis, timeout and status. Its text and unit come from the current threshold value.
    /// </summary>
    [DataContract]
    public class CThresholdAlarm : Rennetix.Services.Alarm.IThresholdAlarm
    {
        private THRESHOLD_ALARMID m_alarmID;
        private CValue m_currentThresholdValue;
        private TimeSpan m_alarmDuration;
        private ushort m_hysteresis;
        private int m_specifiedTimeOut;
        private CValue m_upperThresholdValue;
        private CValue m_lowerThresholdValue;
        private THRESHOLD_TYPE m_thresholdType;
        private string m_outputAlarm;
        private ALARM_STATUS m_alarmStatus;

        /// <summary>
        /// Every CValue member starts out null. Value, DefaultUnit and the formatting methods need
        /// CurrentThresholdValue to be set first.
        /// </summary>
        public CThresholdAlarm() {}

        #region IThresholdAlarm Members

        [DataMember]
        public THRESHOLD_ALARMID AlarmId
        {
            get
            {
                return this.m_alarmID;
            }
            set
            {
                this.m_alarmID = value;
            }
        }
        [DataMember]
        public CValue CurrentThresholdValue
        {
            get
            {
                return this.m_currentThresholdValue;
            }
            set
            {
                this.m_currentThresholdValue = value;
            }
        }
        [DataMember]
        public TimeSpan AlarmDuration
        {
            get
            {
                return this.m_alarmDuration;
            }
            set
            {
                this.m_alarmDuration = value;
            }
        }
        [DataMember]
        public ushort Hysteresis
        {
            get
            {
                return this.m_hysteresis;
            }
            set
            {
                this.m_hysteresis = value;
            }
        }
        [DataMember]
        public int SpecifiedTimeOut
        {
            get
            {
                return this.m_specifiedTimeOut;
            }
            set
            {
                this.m_specifiedTimeOut = value;
            }
        }
        [DataMember]
        public CValue UpperThresholdValue
        {
            get
            {
                return this.m_upperThresholdValue;
            }
            set
            {
                this.m_upperThresholdValue = value;
            }
        }
        [DataMember]
        public CValue LowerThresholdValue
        {
            get
            {
                return this.m_lowerThresholdValue;
            }
            set
            {
                this.m_lowerThresholdValue = value;
            }
        }
        [DataMember]
        public THRESHOLD_TYPE ThresholdType
        {
            get
            {
                return this.m_thresholdType;
            }
            set
            {
                this.m_thresholdType = value;
            }
        }
        [DataMember]
        public string OutputAlarm
        {
            get
            {
                return this.m_outputAlarm;
            }
            set
            {
                this.m_outputAlarm = value;
            }
        }
        [DataMember]
        public ALARM_STATUS AlarmStatus
        {
            get
            {
                return this.m_alarmStatus;
            }
            set
            {
                this.m_alarmStatus = value;
            }
        }

        #endregion

        #region IFormattable Members

        public string Value
        {
            // Reads through CurrentThresholdValue, which the constructor leaves null, so it throws
            // until a value has been set.
            get { return CurrentThresholdValue.Value.ToString(); }
        }

        public string DefaultUnit
        {
            // DefaultUnit depends on CurrentThresholdValue as well, and throws in the same way
            // while that value is null.
            get { return CurrentThresholdValue.DefaultUnit.ToString(); }
        }

        public DateTime LastUpdateDate
        {
            // This is the time of the call, not the time of any reading on the device.
            get { return DateTime.Now; }
        }

        public string ServiceTypeFullName
        {
            get { return ""; }
        }

        public virtual string ToFormattedString()
        {
            return ToFormattedString("G");
        }

        public virtual string ToFormattedString(string format)
        {
            return ToFormattedString(format, NumberFormatInfo.CurrentInfo);
        }

        public virtual string ToFormattedString(IFormatProvider provider)
        {
            return ToFormattedString("G", provider);
        }

        /// <summary>
        /// Formatting is passed to the current threshold value. Upper and lower thresholds never
        /// appear in the text.
        /// </summary>
        public string ToFormattedString(string format, IFormatProvider provider)
        {
            return CurrentThresholdValue.ToFormattedString(format, provider);
        }

        #endregion
    }

    /// <summary>
    /// A collection of threshold alarms, created empty.
    /// </summary>
    [DataContract]
    public class CThresholdAlarms : CValue, Rennetix.Services.Alarm.IThresholdAlarms
    {
        private System.Collections.Generic.List<Rennetix.Services.Alarm.IThresholdAlarm> m_thresholdAlarms;

        public CThresholdAlarms()
        {
            m_thresholdAlarms = new System.Collections.Generic.List<IThresholdAlarm>();
        }
        #region IThresholdAlarms Members
        
        [DataMember]
        public System.Collections.Generic.List<Rennetix.Services.Alarm.IThresholdAlarm> ThresholdAlarms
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

    /// <summary>
    /// An analog meter reading, with its enable flag, unit, and the minimum and maximum of its
    /// range. Value holds only the absolute reading.
    /// </summary>
    [DataContract]
    public class CAnalogicMeter : CValue, IAnalogicMeter
    {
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
            // The invariant culture keeps the decimal separator as '.', so 12.5 is sent as "12.5"
            // whatever the client culture is.
            get { return AbsoluteValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            // The unit comes from the AnalogicalIOUnit enum name, not from a fixed string.
            get { return Unit.ToString(); }
        }

        /// <summary>
        /// Here, unlike Value, the caller's provider applies. With "F1" and a French culture, 12.5
        /// becomes "12,5".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return AbsoluteValue.ToString(format, provider);
        }


        #endregion
    }

    /// <summary>
    /// A collection of analog meters. The constructor sets the list through the property.
    /// </summary>
    [DataContract]
    public class CAnalogicMeters : CValue, IAnalogicMeters
    {
        private System.Collections.Generic.List<IAnalogicMeter> meters;

        public CAnalogicMeters()
        {
            this.Meters = new System.Collections.Generic.List<IAnalogicMeter>();
        }

        [DataMember]
        public System.Collections.Generic.List<IAnalogicMeter> Meters
        {
            get { return meters; }
            set { meters = value; }
        }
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

    /// <summary>
    /// An analog output description. It holds no reading, so its value and formatted text are
    /// always empty.
    /// </summary>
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

        [DataMember]
        public long SeviceId
        {
            get { return sevice; }
            set { sevice = value; }
        }

        /// <summary>
        /// Backing field for SeviceId. It is declared after the property that uses it.
        /// </summary>
        private long sevice;

        #region IValue Members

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

    /// <summary>
    /// A collection of analog outputs. The constructor sets the list through the property.
    /// </summary>
    [DataContract]
    public class CAnalogicOutputs : CValue, Rennetix.Services.States.IAnalogicOutputMeters
    {
        private System.Collections.Generic.List<IAnalogicOutput> outputMeters;

        public CAnalogicOutputs()
        {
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

    /// <summary>
    /// A charge in ampere-hours. Value uses the invariant culture and ToFormattedString uses the
    /// caller's provider.
    /// </summary>
    [DataContract]
    public class CAh : CValue, IAh
    {
        protected double m_Ah;

        public CAh()
        {
        }

        public CAh(double ah)
        {
            this.m_Ah = ah;
        }

        public override string Value
        {
            get { return Ah.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            // The unit is fixed; the number is not scaled to other units.
            get { return "Ah"; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Ah.ToString(format, provider);
        }

        /// <summary>
        /// This is the only serialized member. Value and DefaultUnit are derived from it.
        /// </summary>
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
        /// <summary>
        /// The percentage is stored as given, with no range check, so values below 0 or above 100
        /// are kept.
        /// </summary>
        protected double m_Percentage;

        public CPercentage()
        {
        }

        /// <summary>
        /// Chains to the default constructor so the parameterless setup runs first.
        /// </summary>
        public CPercentage(double percentage)
            : this()
        {
            m_Percentage = percentage;
        }

        public override string Value
        {
            get { return Percentage.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return "%"; }
        }

        /// <summary>
        /// The caller's format and provider apply. With "F1", 42.25 becomes "42.3" in an English
        /// culture.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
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
    /// <summary>
    /// Provides a mechanism for a service consumer to logically group service objects. 
    /// </summary>
    [DataContract]
    public abstract class CParam
    {
        protected CParam() { }
    }

    /// <summary>
    /// A parameter that selects a single channel by number.
    /// </summary>
    [DataContract]
    public class CChannelNumber : CParam
    {
        private int m_ChannelNumber;

        public CChannelNumber()
            : base()
        {
        }

        [DataMember]
        public int ChannelNumber
        {
            get { return m_ChannelNumber; }
            set { m_ChannelNumber = value; }
        }

        /// <summary>
        /// Two channel selectors are equal when their ChannelNumber values are the same. Any other
        /// type, or null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool b = false;
            // The is test already rules out null and other types, so the cast below always gives a
            // non-null CChannelNumber.
            if (obj is CChannelNumber)
            {
                CChannelNumber channel = obj as CChannelNumber;
                if (channel != null)
                {
                    if (channel.ChannelNumber == this.ChannelNumber) b = true;
                    else b = false;
                }
            }
            return b;
        }
    }

    /// <summary>
    /// A parameter that selects several channels by number, in order.
    /// </summary>
    [DataContract]
    public class CChannelNumberList : CParam
    {
        /// <summary>
        /// This list is not created by the constructor. It stays null until it is set, either by
        /// code or by deserialization.
        /// </summary>
        private System.Collections.Generic.List<int> m_ChannelNumberList;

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
        /// Lists match only when both hold the same channel numbers in the same order. Two empty
        /// lists never match, because the loop never runs and the result stays false. A null
        /// ChannelNumberList on either side throws when Count is read.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool b = false;
            if (obj is CChannelNumberList)
            {
                CChannelNumberList list = obj as CChannelNumberList;
                if (list != null)
                {
                    // Lists of different length fail here without looking at their elements, for
                    // example [1, 2] against [1, 2, 3].
                    if (list.ChannelNumberList.Count == this.ChannelNumberList.Count)
                    {
                        for (int i = 0; i < list.ChannelNumberList.Count; i++)
                        {
                            // Every element is compared, and the first mismatch ends the loop with
                            // false. For example [1, 2, 3] against [1, 2, 4] runs to the third
                            // element and returns false.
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

   

    /// <summary>
    /// A plain integer count with no unit.
    /// </summary>
    [DataContract]
    public class CCount : CValue, ICount
    {
        protected int count;

        [DataMember]
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        /// <summary>
        /// XmlIgnore only affects XmlSerializer. The data contract serializer sends only the
        /// members marked DataMember, and Value is not one of them.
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
            // With "N0" and an English culture, 12345 becomes "12,345".
            return Count.ToString(format, provider);
        }
    }
    #endregion
}
