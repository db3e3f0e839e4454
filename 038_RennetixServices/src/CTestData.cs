namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps a signed 32-bit raw value as a CValue with no unit; Value is culture-invariant text,
    /// while ToFormattedString follows the caller's provider.
    /// </summary>
    [DataContract]
    public class CTestALMS32 : CValue, ITestALMS32
    {
        public CTestALMS32()
        {
        }

        /// <summary>
        /// Stores the raw value unchanged; the parameterless constructor leaves it at zero.
        /// </summary>
        public CTestALMS32(int SrcVal)
        {
            this.m_sourceValue = SrcVal;
        }

        private int m_sourceValue;
        [DataMember]
        public int SourceValue
        {
            get
            {
                return this.m_sourceValue;
            }
            set
            {
                this.m_sourceValue = value;
            }
        }

        public override string Value
        {
            // Invariant culture keeps Value stable across machines, so a negative reading always
            // renders as "-5", never with a locale sign.
            get { return this.m_sourceValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// The format string goes straight to Int32.ToString, so an invalid format throws
        /// FormatException here.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_sourceValue.ToString(format, provider);
        }
    }

    /// <summary>
    /// Same shape as CTestALMS32 but for an unsigned 16-bit raw value, range 0 to 65535.
    /// </summary>
    [DataContract]
    public class CTestALMU16 : CValue, ITestALMU16
    {
        public CTestALMU16()
        {
        }

        public CTestALMU16(ushort srcVal)
        {
            m_sourceValue = srcVal;
        }

        private ushort m_sourceValue;
        [DataMember]
        public ushort SourceValue
        {
            get
            {
                return this.m_sourceValue;
            }
            set
            {
                this.m_sourceValue = value;
            }
        }

        public override string Value
        {
            get { return this.m_sourceValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// An invalid format string throws FormatException from UInt16.ToString.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_sourceValue.ToString(format, provider);
        }
    }

    /// <summary>
    /// Unsigned 32-bit counterpart of the ALM wrappers, range 0 to 4294967295.
    /// </summary>
    [DataContract]
    public class CTestALMU32 : CValue, ITestALMU32
    {
        public CTestALMU32()
        {
        }

        public CTestALMU32(UInt32 SrcVal)
        {
            this.m_sourceValue = SrcVal;
        }

        private UInt32 m_sourceValue;
        [DataMember]
        public UInt32 SourceValue
        {
            get
            {
                return this.m_sourceValue;
            }
            set
            {
                this.m_sourceValue = value;
            }
        }

        public override string Value
        {
            get { return this.m_sourceValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_sourceValue.ToString(format, provider);
        }

    }


    /// <summary>
    /// Exposes a THDType enum as a CValue; Value is the enum member name, not its number.
    /// </summary>
    [DataContract]
    public class CTHDType : CValue, Statistic.ITHDType
    {
        public CTHDType()
        {
        }

        public CTHDType(THDType thdType)
        {
            m_thdType = thdType;
        }

        private THDType m_thdType;
        [DataMember]
        public THDType THDType
        {
            get
            {
                return this.m_thdType;
            }
            set
            {
                this.m_thdType = value;
            }
        }

        public override string Value
        {
            // Enum ToString yields the member name, or the number when the value matches no
            // member.
            get { return this.m_thdType.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// Enum formats are "G", "D", "X" or "F"; any other string throws FormatException.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_thdType.ToString(format, provider);
        }
    }


    /// <summary>
    /// Data holder for the name of an overrun; the name starts empty rather than null.
    /// </summary>
    [DataContract]
    public class COverrunInProgress
    {
        public COverrunInProgress()
        {
            m_OverrunName = string.Empty;
        }

        string m_OverrunName;
        [DataMember]
        public string OverrunName
        {
            get { return this.m_OverrunName; }
            set { this.m_OverrunName = value; }
        }
    }

    /// <summary>
    /// Alarm event: thresholds pair a parameter type with a numeric value, and Duration comes from
    /// CEvent.
    /// </summary>
    [DataContract]
    public class CAlarmEvent : CEvent
    {
        public CAlarmEvent() : base()
        {

        }

        [DataMember]
        public int AlarmNumber { get; set; }

        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS LowerThresholdType { get; set; }
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS UpperThresholdType { get; set; }
        [DataMember]
        public double LowerThresholdValue { get; set; }
        [DataMember]
        public double UpperThresholdValue { get; set; }

    }

    /// <summary>
    /// Base of every event; Duration is nullable, so null means no duration is known, unlike a zero
    /// span.
    /// </summary>
    [DataContract]
    public abstract class CEvent
    {
        private TimeSpan? m_Duration;
        [DataMember]
        public TimeSpan? Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                m_Duration = value;
            }
        }
    }

    [DataContract]
    public class CVoltageCutoffEvent : CEvent
    {
        public CVoltageCutoffEvent()
            : base()
        {

        }
    }

    [DataContract]
    public class CVoltageSagEvent : CVoltageSagSwellEvent
    {
        public CVoltageSagEvent()
            : base()
        {

        }
    }

    /// <summary>
    /// Shared shape of sag and swell events, one voltage type and value per phase-to-phase and
    /// phase-to-neutral pair.
    /// </summary>
    [DataContract]
    public class CVoltageSagSwellEvent : CEvent
    {
        public CVoltageSagSwellEvent()
            : base()
        {
            // Both values are created here so a new event never hands out null voltages; a
            // deserializer or setter can still put null in.
            m_PhaseToPhaseVoltageValue = new CU();
            m_PhaseToNeutralVoltageValue = new CU();
        }
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS PhaseToPhaseVoltageType { get; set; }
        private CU m_PhaseToPhaseVoltageValue;
        [DataMember]
        public CU PhaseToPhaseVoltageValue
        {
            get
            {
                return this.m_PhaseToPhaseVoltageValue;
            }
            set
            {
                this.m_PhaseToPhaseVoltageValue = value;
            }
        }
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS PhaseToNeutralVoltageType { get; set; }
        private CU m_PhaseToNeutralVoltageValue;
        [DataMember]
        public CU PhaseToNeutralVoltageValue
        {
            get
            {
                return this.m_PhaseToNeutralVoltageValue;
            }
            set
            {
                this.m_PhaseToNeutralVoltageValue = value;
            }
        }

    }

    [DataContract]
    public class CVoltageSwellEvent : CVoltageSagSwellEvent
    {
        public CVoltageSwellEvent()
            : base()
        {

        }
    }
}
