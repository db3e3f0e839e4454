/*
 * Data-contract types that carry one alarm log entry. CAlarmData holds the cause, criticality, and
 * the start, end and duration of an alarm state, and links through SpecificData to a subtype of
 * the abstract CSpecificDataLogBase that holds details for one kind of alarm.
 * CAnalogAlarmSpecificData carries the threshold, hysteresis and delay settings of an analog
 * alarm, and CSystemFTPSpecificData carries two FTP failure flags. Each value sits in a private
 * field behind a get/set property, and the properties marked DataMember are what gets serialized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Alarm;

namespace Rennetix.Services
{
    /// <summary>
    /// No setter checks a value or links one value to another, so Duration is not computed from
    /// StartDate and EndDate; for example, a start of 10:00 and an end of 10:05 still needs a
    /// Duration of five minutes set separately.
    /// </summary>
    [DataContract]
    public class CAlarmData
    {
        /// <summary>
        /// Alarm cause
        /// </summary>
        private AlarmLogType alarmCause;

        /// <summary>
        /// System alarm cause type
        /// </summary>
        private SystemAlarmType systemAlarmCauseType;

        /// <summary>
        /// Criticality of the alarm
        /// </summary>
        private B30Criticality criticality;

        /// <summary>
        /// Start date of an alarm state
        /// </summary>
        private DateTime startDate;

        /// <summary>
        /// End date of an alarm state
        /// </summary>
        private DateTime endDate;

        /// <summary>
        /// Duration of an alarm state
        /// </summary>
        private TimeSpan duration;

        /// <summary>
        /// Specific data for each alarm.
        /// </summary>
        private CSpecificDataLogBase specificData;

        public CAlarmData()
        {
        }

        [DataMember]
        public AlarmLogType AlarmCause
        {
            get { return alarmCause; }
            set { alarmCause = value; }
        }

        [DataMember]
        public SystemAlarmType SystemAlarmCauseType
        {
            get { return systemAlarmCauseType; }
            set { systemAlarmCauseType = value; }
        }

        [DataMember]
        public B30Criticality Criticality
        {
            get { return criticality; }
            set { criticality = value; }
        }

        [DataMember]
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        [DataMember]
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        [DataMember]
        public TimeSpan Duration
        {
            get {  return duration; }
            set { duration = value; }
        }

        /// <summary>
        /// Declared as the abstract base, so a DataContractSerializer can write or read a
        /// CAnalogAlarmSpecificData or CSystemFTPSpecificData here only if that type is made known
        /// to it; left unset, the field serializes as null.
        /// </summary>
        [DataMember]
        public CSpecificDataLogBase SpecificData
        {
            get { return specificData; }
            set { specificData = value;}
        }
    }
    /// <summary>
    /// Has no members; it exists so that SpecificData can hold either alarm detail type under one
    /// declared type.
    /// </summary>
    [DataContract]
    public abstract class CSpecificDataLogBase
    {
    }
    [DataContract]
    public class CAnalogAlarmSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private String serviceName;
        private int instanceIndex;
        private int instanceType;
        private long threshold;
        private double hysteresis;
        private double startupDelay;
        private double dropoutDelay;
        private long minMax;
        #endregion

        /// <summary>
        /// Leaves every field at its default: a null ServiceName and zero for the indexes,
        /// thresholds and delays.
        /// </summary>
        public CAnalogAlarmSpecificData()
        {
        }

        /// <summary>
        /// Parameter order differs from property order because the three doubles come before
        /// Threshold and MinMax. Int and long arguments convert implicitly to double, so arguments
        /// passed in the wrong position still compile; check positions when calling.
        /// </summary>
        public CAnalogAlarmSpecificData(string serviceName,
                                        int instanceIndex,
                                        int instanceType,
                                        double startupDelay,
                                        double dropoutDelay,
                                        double hysteresis,
                                        long threshold,
                                        long minMax)
        {
            this.ServiceName = serviceName;
            this.InstanceIndex = instanceIndex;
            this.InstanceType = instanceType;
            this.StartupDelay = startupDelay;
            this.DropoutDelay = dropoutDelay;
            this.Hysteresis = hysteresis;
            this.Threshold = threshold;
            this.MinMax = minMax;
        }

        [DataMember]
        public String ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        [DataMember]
        public int InstanceIndex
        {
            get { return instanceIndex; }
            set { instanceIndex = value; }
        }

        [DataMember]
        public int InstanceType
        {
            get { return instanceType; }
            set { instanceType = value; }
        }

        [DataMember]
        public long Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }

        [DataMember]
        public double Hysteresis
        {
            get { return hysteresis; }
            set { hysteresis = value; }
        }

        [DataMember]
        public double StartupDelay
        {
            get { return startupDelay; }
            set { startupDelay = value; }
        }

        [DataMember]
        public double DropoutDelay
        {
            get { return dropoutDelay; }
            set { dropoutDelay = value; }
        }

        [DataMember]
        public long MinMax
        {
            get { return minMax; }
            set { minMax = value; }
        }
    }
    /// <summary>
    /// Has no parameterless constructor, so code that builds one must give both flags; both can be
    /// true at once, since nothing ties them together.
    /// </summary>
    [DataContract]
    public class CSystemFTPSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private bool isFtpOpenFailure;
        private bool isFtpSendFailure;
        #endregion

        public CSystemFTPSpecificData(bool isFtpOpenFailure,
                                      bool isFtpSendFailure)
        {
            this.IsFtpOpenFailure = isFtpOpenFailure;
            this.IsFtpSendFailure = isFtpSendFailure;
        }                          

        [DataMember]
        public bool IsFtpOpenFailure
        {
            get { return isFtpOpenFailure; }
            set { isFtpOpenFailure = value; }
        }

        [DataMember]
        public bool IsFtpSendFailure
        {
            get { return isFtpSendFailure; }
            set { isFtpSendFailure = value; }
        }
    }
}
