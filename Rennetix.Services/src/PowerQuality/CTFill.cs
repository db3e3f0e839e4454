/*
 * Defines power-quality values built on CValue for data-contract serialization. Flicker and
 * voltage unbalance are doubles that are shown and compared after rounding to four decimals.
 * Several metrology types gain an optional DateTimeValue through IDateTime, history containers
 * collect IHistoryItem entries such as events and power readings, and EN50160 log entries compare
 * their arrays element by element. Inter-harmonic voltages are held as an array of CU values, and
 * temperature as degrees Celsius with an out-of-range flag.
 */
namespace Rennetix.Services.PowerQuality
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    /// <summary>
    /// Flicker level stored as a double; display and equality both work on the value rounded to
    /// four decimals, while the stored value keeps full precision.
    /// </summary>
    [DataContract]
    public class CFlicker : CValue, IFlicker
    {
        public CFlicker() : base()
        {

        }

        public CFlicker(double flicker) : base()
        {
            m_flicker = flicker;
        }

        private double m_flicker;
        [DataMember]
        public double Flicker
        {
            get { return m_flicker; }
            set
            {
                if (m_flicker != value)
                {
                    m_flicker = value;
                }
            }
        }

        [XmlIgnore]
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        [XmlIgnore]
        public override string Value
        {
            // Math.Round uses round-half-to-even by default; 1.234567 becomes 1.2346 and reads
            // "1.2346".
            get { return Math.Round(this.Flicker, 4).ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Math.Round(this.Flicker, 4).ToString(format, provider);
        }
        /// <summary>
        /// Equal when both values round to the same four decimals: 0.12341 and 0.12344 both give
        /// 0.1234 and match, while 0.12346 gives 0.1235 and does not. Null or any other type
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            CFlicker ctemp = obj as CFlicker;
            Func<CFlicker, double> localround = f => Math.Round(f.Flicker, 4);
            if (ctemp != null)
            {
                ret = localround(ctemp) == localround(this);
            }
            return ret;
        }
    }

    [DataContract]
    public class CFreqMinMax : Rennetix.Services.Metrology.CFreq, IDateTime
    {
        /// <summary>
        /// Null until assigned; it travels with the inherited CFreq data when serialized. The same
        /// field pattern repeats in the other MinMax types below.
        /// </summary>
        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }




    [DataContract]
    public class CHistory : CValue, IHistory
    {
        public CHistory()
        {
            // Starts with an empty list so Value reads "0"; deserialization skips constructors and
            // takes the list from the data.
            m_History = new List<IHistoryItem>();
        }

        public override string Value
        {
            get
            {
                // Value is the number of entries, e.g. three items give "3"; a null list makes
                // LINQ Count throw ArgumentNullException.
                return m_History.Count().ToString();
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        List<IHistoryItem> m_History;
        [DataMember]
        public List<IHistoryItem> History
        {
            get { return m_History; }
            // Stores the given list instance as is, including null.
            set
            {
                m_History = value;
            }
        }
    }

    /// <summary>
    /// Pairs an optional timestamp with one CEvent as a history entry.
    /// </summary>
    [DataContract]
    public class CHistoryEvent : IHistoryItem
    {
        [DataMember]
        public DateTime? HistoryDateTime { get; set; }
        CEvent m_Event;
        [DataMember]
        public CEvent Event
        {
            get
            {
                return m_Event;
            }
            set { m_Event = value; }
        }
    }

    /// <summary>
    /// Two plain DateTime bounds; unset ones stay DateTime.MinValue, and nothing here requires
    /// StartDateTime to precede EndDateTime.
    /// </summary>
    [DataContract]
    public class CHistoryParam
    {
        DateTime m_StartDateTime;
        DateTime m_EndDateTime;
        [DataMember]
        public DateTime StartDateTime
        {
            get
            {
                return m_StartDateTime;
            }
            set { m_StartDateTime = value; }
        }
        [DataMember]
        public DateTime EndDateTime
        {
            get
            {
                return m_EndDateTime;
            }
            set { m_EndDateTime = value; }
        }
    }

    /// <summary>
    /// History entry for a power value; IsCompletePeriod is false unless set.
    /// </summary>
    [DataContract]
    public class CHistoryPower : IHistoryItem
    {
        [DataMember]
        public DateTime? HistoryDateTime { get; set; }
        IPower m_Power;
        [DataMember]
        public IPower Power
        {
            get
            {
                return m_Power;
            }
            set { m_Power = value; }
        }
        [DataMember]
        public bool IsCompletePeriod { get; set; }
    }

    [DataContract]
    public class CIMinMax : Rennetix.Services.Metrology.CI, IDateTime
    {

        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }

    [DataContract]
    public class CpFMinMax : Rennetix.Services.Metrology.CpF, IDateTime
    {
        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }

    [DataContract]
    public abstract class CPower : CValue
    {

    }

    /// <summary>
    /// Like the other MinMax types, extends CP with a nullable DateTimeValue that is null until
    /// assigned.
    /// </summary>
    [DataContract]
    public class CPMinMax : CP, IDateTime
    {
        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }

    /// <summary>
    /// One EN50160 log record: an array of measured values plus a Marked flag, shown and compared
    /// as a whole.
    /// </summary>
    [DataContract]
    public class CEN50160Log : CValue
    {

        [DataMember]
        public bool Marked { get; set; }

        [DataMember]
        public CValue[] LogValue { get; set; }
        public override string Value
        {
            // Needs LogValue to hold at least one element: only LogValue[0] is shown, through its
            // ToString, and an empty array throws IndexOutOfRangeException.
            get { return string.Format("EN50160 Measure : {0} IsMarked={1}", LogValue[0], Marked); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Compares items by index over this object's length; logs whose LogValue lengths differ
        /// are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            // Null and other types give false; the is check also admits CEN50160LogRef, whose
            // Reference is not looked at here.
            if (obj is CEN50160Log)
            {
                var helper = obj as CEN50160Log;
                ret = LogValue.Length == helper.LogValue.Length;
                // Having ret in the loop condition stops the loop at the first mismatching
                // element; both arrays must be non-null.
                for (int i = 0; ret && i < LogValue.Length; i++)
                {
                    // Each element uses its own Equals, so CFlicker or CVoltageUnbalance entries
                    // match on their values rounded to four decimals.
                    ret &= LogValue[i].Equals(helper.LogValue[i]);
                }
                // Identical arrays still differ if one log is marked and the other is not.
                ret &= this.Marked == helper.Marked;
            }
            return ret;
        }
    }

    /// <summary>
    /// Keeps CHistory's entry list but reports a fixed label as Value instead of the entry count.
    /// </summary>
    [DataContract]
    public class CEN50160Logs : CHistory, Rennetix.Services.PowerQuality.IEN50160Logs
    {
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string Value
        {
            get { return string.Format("EN50160 Logs"); }
        }
    }

    [DataContract]
    public class CEN50160LogRef : CEN50160Log
    {
        [DataMember]
        public CValue Reference { get; set; }
        public override string Value
        {
            // Adds Reference to the base text; a null Reference prints as empty, since
            // string.Format turns null arguments into empty text.
            get { return string.Format("EN50160 Measure : {0} IsMarked={1} (Ref= {2}", LogValue[0], Marked, Reference); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override bool Equals(object obj)
        {
            bool ret = false;
            // The base check covers LogValue and Marked; Reference is compared only when obj is
            // also a CEN50160LogRef, so against a plain CEN50160Log the base result stands.
            ret = base.Equals(obj);
            if (obj is CEN50160LogRef)
            {
                var helper = obj as CEN50160LogRef;
                // Reference on this instance must be non-null here or a NullReferenceException is
                // thrown.
                ret &= this.Reference.Equals(helper.Reference);
            }
            return ret;
        }
    }

    /// <summary>
    /// Holds inter-harmonic voltages in index order; Value lists each entry on its own line.
    /// </summary>
    [DataContract]
    public class CInterHarmonicsTension : CValue, IInterHarmonicsTension
    {
        public CInterHarmonicsTension() : base()
        {
            // An empty array rather than null keeps Value and DefaultUnit returning empty strings.
            m_interHarmoValues = new Metrology.CU[0];
        }

        public CInterHarmonicsTension(Rennetix.Services.Metrology.CU[] interHarmoValues)
            : base()
        {
            // Stores the caller's array reference without copying; null is accepted.
            m_interHarmoValues = interHarmoValues;
        }

        private Rennetix.Services.Metrology.CU[] m_interHarmoValues;
        [XmlIgnore]
        public override string Value
        {
            get
            {
                string strtemp = "";
                if (InterHarmoValues != null)
                {
                    for (int i = 0; i < InterHarmoValues.Length; i++)
                    {
                        // Each line has the form "Vih[ i]: " followed by that CU's Value and a
                        // newline, so index 0 starts "Vih[ 0]: "; a null entry throws.
                        strtemp += "Vih[ " + i + "]" + ": " + InterHarmoValues[i].Value + "\n";
                    }
                }

                return strtemp;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        [XmlIgnore]
        public override string DefaultUnit
        {
            // Returns an empty string for the empty default array and throws
            // NullReferenceException when it is null.
            get { return InterHarmoValues.Length > 0 ? InterHarmoValues[0].DefaultUnit : string.Empty; }
        }

        [DataMember]
        public Rennetix.Services.Metrology.CU[] InterHarmoValues
        {
            get { return m_interHarmoValues; }
            set
            {
                m_interHarmoValues = value;
            }
        }
    }

    [DataContract]
    public class CVoltageUnbalance : CValue, IVoltageUnbalance
    {
        public CVoltageUnbalance() : base()
        {

        }

        public CVoltageUnbalance(double voltageUnbalance)
        {
            this.m_VoltageUnbalanceValue = voltageUnbalance;
        }

        [XmlIgnore]
        public override string DefaultUnit
        {
            get { return ""; }
        }

        [XmlIgnore]
        public override string Value
        {
            // Same four-decimal rounding as CFlicker before invariant formatting, e.g. 0.023456
            // reads "0.0235".
            get { return Math.Round(this.VoltageUnbalanceValue, 4).ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Math.Round(this.VoltageUnbalanceValue, 4).ToString(format, provider);
        }

        private double m_VoltageUnbalanceValue;
        [DataMember]
        public double VoltageUnbalanceValue
        {
            get
            {
                return this.m_VoltageUnbalanceValue;
            }
            set
            {
                if (m_VoltageUnbalanceValue != value)
                {
                    this.m_VoltageUnbalanceValue = value;
                }
            }
        }
        [XmlIgnore]
        public double Percent
        {
            get
            {
                // Scales the stored, unrounded value: 0.0123 gives about 1.23. It is marked
                // XmlIgnore and is not a DataMember, so neither serializer writes it.
                return m_VoltageUnbalanceValue * 100.0;
            }
        }

        /// <summary>
        /// Follows CFlicker's rule: equal when both values round to the same fourth decimal; null
        /// or other types give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            CVoltageUnbalance ctemp = obj as CVoltageUnbalance;
            Func<CVoltageUnbalance, double> localround = f => Math.Round(f.VoltageUnbalanceValue, 4);
            if (ctemp != null)
            {
                ret = localround(ctemp) == localround(this);
            }
            return ret;
        }
    }

    [DataContract]
    public class CQMinMax : Rennetix.Services.Metrology.CQ, IDateTime
    {
        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }

    [DataContract]
    public class CSMinMax : Rennetix.Services.Metrology.CS, IDateTime
    {
        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }

    [DataContract]
    public class CTemprature : CValue, ITemprature
    {
        public CTemprature()
        {
        }

        public CTemprature(string temp)
        {
            // Parsed with the invariant culture, so "21.5" means 21.5 °C on any machine; null
            // gives 0.
            m_DegreeCentiGrade = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
        }

        public CTemprature(double temp)
        {
            m_DegreeCentiGrade = temp;
        }
        public CTemprature(double temp, bool isOutOfRange)
        {
            m_DegreeCentiGrade = temp;
            // Only this constructor sets the out-of-range flag; the others leave it false until
            // IsOutOfRange is assigned.
            this.m_IsOutOfRange = isOutOfRange;
        }

        private double m_DegreeCentiGrade;
        [DataMember]
        public double DegreeCentiGrade
        {
            get
            {
                return this.m_DegreeCentiGrade;
            }
            set
            {
                this.m_DegreeCentiGrade = value;
            }
        }
        private bool m_IsOutOfRange;

        [DataMember]
        public bool IsOutOfRange
        {
            get { return m_IsOutOfRange; }
            set { m_IsOutOfRange = value; }
        }

        public override string Value
        {
            // Degrees as invariant text with no unit; the unit comes from DefaultUnit.
            get { return DegreeCentiGrade.ToString(CultureInfo.InvariantCulture); }
        }


        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return DegreeCentiGrade.ToString(format, provider);
        }
        public override string DefaultUnit
        {
            get { return "°C"; }
        }
    }

    /// <summary>
    /// The CTHD form of the MinMax pattern; the timestamp is kept apart from the inherited THD
    /// value.
    /// </summary>
    [DataContract]
    public class CTHDMinMax : Rennetix.Services.Metrology.CTHD, IDateTime
    {
        private DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return this.m_DateTimeValue;
            }
            set
            {
                this.m_DateTimeValue = value;
            }
        }
    }
}
