    /*
     * Defines serializable alarm and parameter objects. CAlarmStatus and CBasicAlarm derive from
     * CValue and expose one stored value as text. CCustomAlarm and CThresholdAlarm implement alarm
     * interfaces directly and route every ToFormattedString overload into the four-argument form.
     * That form either returns the alarm id or hands off to the current threshold value. CParam is
     * an empty base that CChannelNumber extends with a channel number compared by value. State
     * lives in plain fields behind [DataMember] get/set properties whose setters assign without
     * checks.
     */
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemNetRotationAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        /// <summary>
        /// Passes its three arguments straight to the base constructor and adds no state of its
        /// own, so all its members come from the base.
        /// </summary>
        public CSystemNetRotationAlarmSpecificData(SystemAlarmType alarmType, double startupDelay, double dropoutDelay)
            : base(alarmType, startupDelay, dropoutDelay)
        { }
    }
    [DataContract]
    public class CAlarmStatus : CValue, IAlarmStatus
    {
        private AlarmStatus m_alarmStatus;

        /// <summary>
        /// Leaves the status at the default of its type until AlarmStatus is set.
        /// </summary>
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

        /// <summary>
        /// Uses the parameterless ToString, so a format or provider given to ToFormattedString does
        /// not affect this property.
        /// </summary>
        public override string Value
        {
            get { return m_alarmStatus.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Unlike Value, passes format and provider on to the status's own ToString overload.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_alarmStatus.ToString(format, provider);
        }
        #endregion
    }
    [DataContract]
    public class CBasicAlarm : CValue, IBasicAlarm
    {
        private string m_alarmID;

        /// <summary>
        /// False until set, because no constructor assigns it.
        /// </summary>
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
            // The invariant culture fixes the text to True or False whatever the thread's culture
            // is.
            get { return m_status.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Ignores format and provider and returns the same True/False text as Value.
        /// </summary>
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
    /// Implements the custom alarm interface directly rather than deriving from CValue. It
    /// therefore supplies its own value text, unit, update date and formatting overloads.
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

        /// <summary>
        /// Leaves every field at its default: a null id, zero-valued enums, DateTime.MinValue and a
        /// zero duration.
        /// </summary>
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

        /// <summary>
        /// Requires AlarmId to be set, because calling ToString on a null id throws
        /// NullReferenceException. For a set id the result is the id text itself.
        /// </summary>
        public string Value
        {
            get { return AlarmId.ToString(); }
        }

        public string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// Reports the start date, so it changes only when StartDate is set.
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
        /// The three shorter overloads chain into the four-argument form. With no arguments the
        /// format is G; with only a format, the current thread's NumberFormatInfo is used.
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
        /// Ignores both format and provider and returns the alarm id, so all four overloads give
        /// the same text.
        /// </summary>
        public string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion
    }
    /// <summary>
    /// Holds one threshold alarm. It keeps the measured value and the upper and lower limits as
    /// CValue objects, plus hysteresis, timeout, type, output alarm and status. Its text and unit
    /// come from the current value only.
    /// </summary>
    [DataContract]
    public class CThresholdAlarm : Rennetix.Services.Alarm.IThresholdAlarm
    {
        private THRESHOLD_ALARMID m_alarmID;
        private CValue m_currentThresholdValue;
        private TimeSpan m_alarmDuration;
        /// <summary>
        /// Unsigned 16-bit, so the hysteresis can be any value from 0 to 65535.
        /// </summary>
        private ushort m_hysteresis;
        private int m_specifiedTimeOut;
        private CValue m_upperThresholdValue;
        private CValue m_lowerThresholdValue;
        private THRESHOLD_TYPE m_thresholdType;
        private string m_outputAlarm;
        private ALARM_STATUS m_alarmStatus;

        /// <summary>
        /// Every CValue reference starts null. CurrentThresholdValue must be assigned before Value,
        /// DefaultUnit or ToFormattedString is read, or a NullReferenceException follows.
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
            get { return CurrentThresholdValue.Value.ToString(); }
        }

        /// <summary>
        /// The unit also comes from the current value, not from the upper or lower limit.
        /// </summary>
        public string DefaultUnit
        {
            get { return CurrentThresholdValue.DefaultUnit.ToString(); }
        }

        /// <summary>
        /// Returns the clock time at each read, so successive reads on the same alarm usually
        /// differ.
        /// </summary>
        public DateTime LastUpdateDate
        {
            get { return DateTime.Now; }
        }

        public string ServiceTypeFullName
        {
            get { return ""; }
        }

        /// <summary>
        /// Follows the same chain as CCustomAlarm: G and the current NumberFormatInfo fill in the
        /// missing arguments.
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
        /// Hands format and provider to the current value, so here they do shape the output, unlike
        /// in CCustomAlarm.
        /// </summary>
        public string ToFormattedString(string format, IFormatProvider provider)
        {
            return CurrentThresholdValue.ToFormattedString(format, provider);
        }

        #endregion
    }
    /// <summary>
    /// Provides a mechanism for a service consumer to logically group service objects. 
    /// </summary>
    [DataContract]
    public abstract class CParam
    {
        /// <summary>
        /// Protected, so only subclasses create instances. The class holds no data itself.
        /// </summary>
        protected CParam() { }
    }
    [DataContract]
    public class CChannelNumber : CParam
    {
        /// <summary>
        /// Zero until set, because the constructor assigns nothing.
        /// </summary>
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
        /// Equal only to another CChannelNumber with the same number: two instances holding 3
        /// compare equal. Null or any other type gives false. Instances of subclasses also pass the
        /// type test.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool b = false;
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
}
