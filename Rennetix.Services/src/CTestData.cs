/*
 * Wraps single measurement values as CValue subclasses for data-contract serialization: a signed
 * 32-bit integer, an unsigned 16-bit integer, an unsigned 32-bit integer and a THDType value. Each
 * wrapper stores its value in one private field and exposes it through a [DataMember] property. It
 * returns the value as text from Value, reports an empty DefaultUnit, and forwards
 * ToFormattedString to the wrapped type's ToString(format, provider). The file also holds
 * COverrunInProgress, which carries only a name string, and three event types that add nothing to
 * their base constructors.
 */
namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    [DataContract]
    public class CTestALMS32 : CValue, ITestALMS32
    {
        public CTestALMS32()
        {
        }

        public CTestALMS32(int SrcVal)
        {
            this.m_sourceValue = SrcVal;
        }

        /// <summary>
        /// The field carries no [DataMember]; the serializer reads and writes it only through
        /// SourceValue, so the property setter is the deserialization path.
        /// </summary>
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
            // Invariant culture keeps the text independent of the thread culture, so -42 always
            // reads "-42".
            get { return this.m_sourceValue.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// Format and provider pass straight through, so format "X4" on 255 gives "00FF"; a null
        /// format falls back to general formatting.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_sourceValue.ToString(format, provider);
        }
    }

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


        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_sourceValue.ToString(format, provider);
        }
    }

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
            // Uses the parameterless ToString, so unlike the integer wrappers no culture is pinned
            // here; ToFormattedString is the path that takes a provider.
            get { return this.m_thdType.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.m_thdType.ToString(format, provider);
        }
    }


    [DataContract]
    public class COverrunInProgress
    {
        public COverrunInProgress()
        {
            // Starts as an empty string rather than null; DataContractSerializer does not run
            // constructors, so a deserialized instance missing this member keeps null instead.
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
    /// Declares no members; this class and the sag and swell classes below differ from their bases
    /// only by type.
    /// </summary>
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


    [DataContract]
    public class CVoltageSwellEvent : CVoltageSagSwellEvent
    {
        public CVoltageSwellEvent()
            : base()
        {

        }
    }
}
