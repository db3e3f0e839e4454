/*
 * Defines the serializable records that describe alarm log content. CAlarmLogData carries a list
 * of CAlarmData entries as a CValue, and each remaining class derives from CSpecificDataLogBase to
 * hold the extra fields of one alarm kind. Every specific-data class takes all its fields in one
 * constructor that assigns them through the public properties, and those same properties carry
 * DataMember, so they form the serialized shape. Two classes extend CCommonSystemAlarmSpecificData
 * to add a line number to its type and delay fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Alarm;

namespace Rennetix.Services
{
    
    /// <summary>
    /// Represents alarm data.
    /// </summary>
    [DataContract]
    public class CAlarmLogData : CValue, IAlarmLogData
    {    
        #region Private fields
        /// <summary>
        /// Holds the alarm entries by reference. The setter stores whatever list the caller passes,
        /// with no null check, so readers cannot assume it is non-null.
        /// </summary>
        private IList<CAlarmData> m_alarmLogsData;

        public CAlarmLogData()
        {
            // Starts as an empty list so a newly built object has a usable collection.
            // DataContractSerializer does not run this constructor when it deserializes, so after
            // deserialization the field depends on the AlarmLogsData member in the payload.
            m_alarmLogsData = new List<CAlarmData>();
        }
        #endregion

        /// <summary>
        /// The getter returns the live list, so callers that add to it change this object. The
        /// setter keeps the given list without copying it.
        /// </summary>
        [DataMember]
        public IList<CAlarmData> AlarmLogsData
        {
            get
            {
                return m_alarmLogsData;
            }

            set
            {
                m_alarmLogsData = value;
            }
        }

        #region Overrides
        /// <summary>
        /// Always yields an empty string; the alarm content is carried only in AlarmLogsData. Since
        /// DefaultUnit is also empty, the inherited CValue.ToString formats "{0} {1}" into a single
        /// space.
        /// </summary>
        public override string Value
        {
            get
            {
                String value = String.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }
 
        /// <summary>
        /// Ignores format and provider and returns Value. Every inherited ToFormattedString
        /// overload funnels into this one, passing "G" or NumberFormatInfo.CurrentInfo, so each of
        /// them yields an empty string.
        /// </summary>
        public override string ToFormattedString(String format, IFormatProvider provider)
        {
            return Value;
        }
        

        public override string DefaultUnit 
        {
            get { return String.Empty; }
        }
        #endregion
    }



    /// <summary>
    /// Extra data for a combination alarm: two alarm indexes and a CombinationAlarmSource value,
    /// all set together by the constructor and serialized as plain members.
    /// </summary>
    [DataContract]
    public class CCombinationAlarmSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private int alarm1Index;
        private int alarm2Index;
        private CombinationAlarmSource alarmSource;
        #endregion

        /// <summary>
        /// No validation is done, so any int is accepted for either index, negative values
        /// included.
        /// </summary>
        public CCombinationAlarmSpecificData(int alarm1Index,
                                             int alarm2Index,
                                             CombinationAlarmSource alarmSource)
        {
            this.Alarm1Index = alarm1Index;
            this.Alarm2Index = alarm2Index;
            this.AlarmSource = alarmSource;
        }

        [DataMember]
        public int Alarm1Index
        {
            get { return alarm1Index; }
            set { alarm1Index = value; }
        }

        [DataMember]
        public int Alarm2Index
        {
            get { return alarm2Index; }
            set { alarm2Index = value; }
        }

        [DataMember]
        public CombinationAlarmSource AlarmSource
        {
            get { return alarmSource; }
            set { alarmSource = value; }
        }
    }

    /// <summary>
    /// Type and two delays shared by system alarms. CSystemAssociationVIAlarmSpecificData and
    /// CSystemCTDiconnectedAlarmSpecificData inherit these members and add a line number.
    /// </summary>
    [DataContract]
    public class CCommonSystemAlarmSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private SystemAlarmType alarmType;
        private double startupDelay;
        private double dropoutDelay;
        #endregion

        public CCommonSystemAlarmSpecificData(SystemAlarmType alarmType,
                                              double startupDelay,
                                              double dropoutDelay)
        {
            this.AlarmType = alarmType;
            this.StartupDelay = startupDelay;
            this.DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public SystemAlarmType AlarmType
        {
            get { return alarmType; }
            set { alarmType = value; }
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
    }

    /// <summary>
    /// Holds the same delay pair as the system alarm data, keyed by an EventType instead of a
    /// SystemAlarmType. It is a separate class, not a subclass of CCommonSystemAlarmSpecificData.
    /// </summary>
    [DataContract]
    public class CEN50160AlarmSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private EventType eventType;
        private double startupDelay;
        private double dropoutDelay;
        #endregion

        public CEN50160AlarmSpecificData(EventType eventType,
                                         double startupDelay,
                                         double dropoutDelay)
        {
            this.EventType = eventType;
            this.StartupDelay = startupDelay;
            this.DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public EventType EventType
        {
            get { return eventType; }
            set { eventType = value; }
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
    }

    /// <summary>
    /// Holds a LoadNumber plus the startup and dropout delays, stored exactly as given.
    /// </summary>
    [DataContract]
    public class CInrushAlarmSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private LoadNumber load;
        private double startupDelay;
        private double dropoutDelay;
        #endregion

        public CInrushAlarmSpecificData(LoadNumber load,
                                        double startupDelay,
                                        double dropoutDelay)
        {
            Load = load;
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public LoadNumber Load
        {
            get { return load; }
            set { load = value; }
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
    }

    /// <summary>
    /// Pairs an Inputs value with the two delays.
    /// </summary>
    [DataContract]
    public class CLogicalAlarmSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private Inputs logicalInput;
        private double startupDelay;
        private double dropoutDelay;
        #endregion

        public CLogicalAlarmSpecificData(Inputs logicalInput,
                                         double startupDelay,
                                         double dropoutDelay)
        {
            // The assignment order differs from the parameter order but has no effect, since each
            // setter only stores its value.
            this.StartupDelay = startupDelay;
            this.DropoutDelay = dropoutDelay;
            this.LogicalInput = logicalInput;
        }

        [DataMember]
        public Inputs LogicalInput
        {
            get { return logicalInput; }
            set { logicalInput = value; }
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
    }

    /// <summary>
    /// Adds a line number to the common system alarm data. Because the base class is also a data
    /// contract, a serialized instance carries AlarmType, StartupDelay, DropoutDelay and
    /// LineNumber.
    /// </summary>
    [DataContract]
    public class CSystemAssociationVIAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        #region Private fields
        private int lineNumber;
        #endregion

        public CSystemAssociationVIAlarmSpecificData(SystemAlarmType alarmType,
                                                     double startupDelay,
                                                     double dropoutDelay,
                                                     int lineNumber)
            : base(alarmType, startupDelay, dropoutDelay)
        {
            this.LineNumber = lineNumber;
        }

        [DataMember]
        public int LineNumber
        {
            get { return lineNumber; }
            set { lineNumber = value; }
        }
    }

    /// <summary>
    /// Records only a count. The constructor accepts any int, including zero or negative values.
    /// </summary>
    [DataContract]
    public class CSystemConflictDetectedSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private int numberOfConflict;
        #endregion

        public CSystemConflictDetectedSpecificData(int numberOfConflict)
        {
            this.NumberOfConflict = numberOfConflict;
        }

        [DataMember]
        public int NumberOfConflict
        {
            get { return numberOfConflict; }
            set { numberOfConflict = value; }
        }
    }

    /// <summary>
    /// Same shape as CSystemAssociationVIAlarmSpecificData: the common system alarm fields plus a
    /// line number, declared as its own contract type.
    /// </summary>
    [DataContract]
    public class CSystemCTDiconnectedAlarmSpecificData : CCommonSystemAlarmSpecificData
    {
        #region Private fields
        private int lineNumber;
        #endregion

        public CSystemCTDiconnectedAlarmSpecificData(SystemAlarmType alarmType,
                                                     double startupDelay,
                                                     double dropoutDelay,
                                                     int lineNumber)
            : base(alarmType, startupDelay, dropoutDelay)
        {
            this.LineNumber = lineNumber;
        }

        [DataMember]
        public int LineNumber
        {
            get { return lineNumber; }
            set { lineNumber = value; }
        }
    }

    /// <summary>
    /// Holds a single EmailStateOrErrorType value set by the constructor.
    /// </summary>
    [DataContract]
    public class CSystemErrorOnEmailSendingSpecificData : CSpecificDataLogBase
    {
        #region Private fields
        private EmailStateOrErrorType emailSendingError;
        #endregion

        public CSystemErrorOnEmailSendingSpecificData(EmailStateOrErrorType emailSendingError)
        {
            this.EmailSendingError = emailSendingError;
        }

        [DataMember]
        public EmailStateOrErrorType EmailSendingError
        {
            get { return emailSendingError; }
            set { emailSendingError = value; }
        }
    }

}
