/*
 * Models power-quality events. CEN50160_Event holds one event's time, duration, nature, sources,
 * network type, thresholds and per-source reference and deviation tables. CEN50160_Events keeps
 * events as a history and reads them back. The setters for network type, nature and sources
 * replace any number outside their enum with a fallback member, so a cast or deserialized integer
 * cannot leave an undefined value. CEN50160_Events reaches each event through
 * CHistoValue.CoreValue and can sort the result by date, and its nested enums are the types used
 * by the event's properties.
 */
namespace Rennetix.Services {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Rennetix.Services.Quality;
    using Rennetix.Services.Service;  
     
    

    /// <summary>
    /// One power-quality event. The constructor creates its five per-source tables empty, so
    /// callers can add entries at once.
    /// </summary>
    [DataContractAttribute()]
    public class CEN50160_Event : CEventValue, IEN50160Event
    {
        #region Constants

        /// <summary>
        /// Source codes as plain numbers, each equal to the ESOURCE_TYPE member of the same name
        /// (I1 = 1 up to Vn = 11), so a raw value can be cast to that enum. Being static readonly
        /// rather than const, they cannot be used as case labels.
        /// </summary>
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_I1 = 1;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_I2 = 2;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_I3 = 3;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_V1 = 4;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_V2 = 5;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_V3 = 6;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_U12 = 7;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_U23 = 8;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_U31 = 9;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_In = 10;
        public static readonly UInt16 EN50160_EVENT_SOURCE_VALUE_Vn = 11;

        /// <summary>
        /// Nature codes matching ENATURE_TYPE: Swell 1, Sag 2, CutOff 3, OverLoadCurrent 4.
        /// </summary>
        public static readonly UInt16 EN50160_SWELL_NATURE = 1;
        public static readonly UInt16 EN50160_SAG_NATURE = 2;
        public static readonly UInt16 EN50160_CUTOFF_NATURE = 3;
        public static readonly UInt16 EN50160_OVERLOAD_CURRENT_NATURE = 4;

        /// <summary>
        /// Network type codes matching ENETWORK_TYPE from NT_1BL = 0 to NT_4NBL = 5. NT_NONE = 6
        /// has no constant.
        /// </summary>
        public static readonly UInt16 EN50160_NT_1BL = 0;
        public static readonly UInt16 EN50160_NT_2BL = 1;
        public static readonly UInt16 EN50160_NT_3BL = 2;
        public static readonly UInt16 EN50160_NT_3NBL = 3;
        public static readonly UInt16 EN50160_NT_4BL = 4;
        public static readonly UInt16 EN50160_NT_4NBL = 5;

        #endregion

        #region Fields

        private CEN50160_Events.ENATURE_TYPE m_Nature;
        private CEN50160_Events.ESOURCE_TYPE m_SourceStart;
        private CEN50160_Events.ESOURCE_TYPE m_SourceEnd;
        private CEN50160_Events.ENETWORK_TYPE m_NetworkType;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> m_SlidingRefVValues;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> m_SlidingRefUValues;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> m_DeltaVPercentage;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> m_DeltaUPercentage;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, UInt16> m_DeltaIPercentage;

        #endregion

        #region Properties

        [DataMemberAttribute()]
        public DateTime Date { get; set; }

        [DataMemberAttribute()]
        public TimeSpan Duration { get; set; }

        [DataMemberAttribute()]
        public CEN50160_Events.ENETWORK_TYPE NetworkType
        {
            get
            {
                return m_NetworkType;
            }
            set
            {
                // Only the six listed network types are kept. Any other number maps to NT_NONE, so
                // (ENETWORK_TYPE)9 is stored as NT_NONE (6), and NT_NONE itself stays NT_NONE.
                if (value == CEN50160_Events.ENETWORK_TYPE.NT_1BL ||
                    CEN50160_Events.ENETWORK_TYPE.NT_2BL == value ||
                    CEN50160_Events.ENETWORK_TYPE.NT_3BL == value ||
                    CEN50160_Events.ENETWORK_TYPE.NT_3NBL == value ||
                    CEN50160_Events.ENETWORK_TYPE.NT_4BL == value ||
                    CEN50160_Events.ENETWORK_TYPE.NT_4NBL == value)
                {
                    m_NetworkType = value;
                }
                else
                {
                    m_NetworkType = CEN50160_Events.ENETWORK_TYPE.NT_NONE;
                }
            }
        }

        [DataMemberAttribute()]
        public CEN50160_Events.ENATURE_TYPE Nature
        {
            get
            {
                return m_Nature;
            }
            set
            {
                // Enum.IsDefined accepts every declared member, including
                // EVENT_TYPE_PERSISTENT_DEVIATION, which takes 5 as the member after
                // OverLoadCurrent = 4. Any other number, such as 7, is stored as None.
                if (Enum.IsDefined(typeof(CEN50160_Events.ENATURE_TYPE), value))
                {
                    m_Nature = value;
                }
                else
                {
                    m_Nature = CEN50160_Events.ENATURE_TYPE.None;
                }
            }
        }

        [DataMemberAttribute()]
        public UInt16 Threshold { get; set; }

        [DataMemberAttribute()]
        public UInt16 Hysteresis { get; set; }

        [DataMemberAttribute()]
        public CEN50160_Events.ESOURCE_TYPE SourceStart
        {
            get
            {
                return m_SourceStart;
            }
            set
            {
                // A number that is not an ESOURCE_TYPE member becomes None (0). The unnumbered
                // members after CutOff = 12 run from ESOURCE_IL1 = 13 to ESOURCE_VP2 = 23, so
                // values up to 23 pass, and ESOURCE_NONE (17) is kept as itself.
                if (Enum.IsDefined(typeof(CEN50160_Events.ESOURCE_TYPE), value))
                {
                    m_SourceStart = value;
                }
                else
                {
                    m_SourceStart = CEN50160_Events.ESOURCE_TYPE.None;
                }
            }
        }

        [DataMemberAttribute()]
        public CEN50160_Events.ESOURCE_TYPE SourceEnd
        {
            get
            {
                return m_SourceEnd;
            }
            set
            {
                // Same rule as SourceStart: undefined numbers fall back to None.
                if (Enum.IsDefined(typeof(CEN50160_Events.ESOURCE_TYPE), value))
                {
                    m_SourceEnd = value;
                }
                else
                {
                    m_SourceEnd = CEN50160_Events.ESOURCE_TYPE.None;
                }
            }
        }

        /// <summary>
        /// The table setters store the reference given. A table shared between two events sees
        /// changes from both, and assigning null replaces the empty table made by the constructor.
        /// </summary>
        [DataMemberAttribute()]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> SlidingRefVValues
        {
            get
            {
                return m_SlidingRefVValues;
            }
            set
            {
                m_SlidingRefVValues = value;
            }
        }

        [DataMemberAttribute()]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> SlidingRefUValues
        {
            get
            {
                return m_SlidingRefUValues;
            }
            set
            {
                m_SlidingRefUValues = value;
            }
        }

        [DataMemberAttribute()]
        public Int32 RefVNominal { get; set; }

        [DataMemberAttribute()]
        public Int32 RefUNominal { get; set; }

        [DataMemberAttribute()]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> DeltaVPercentage
        {
            get
            {
                return m_DeltaVPercentage;
            }
            set
            {
                m_DeltaVPercentage = value;
            }
        }

        [DataMemberAttribute()]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, Double> DeltaUPercentage
        {
            get
            {
                return m_DeltaUPercentage;
            }
            set
            {
                m_DeltaUPercentage = value;
            }
        }

        [DataMemberAttribute()]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, UInt16> DeltaIPercentage
        {
            get
            {
                return m_DeltaIPercentage;
            }
            set
            {
                m_DeltaIPercentage = value;
            }
        }

        [DataMemberAttribute()]
        public Double DisDipInPercentOfVn { get; set; }

        [DataMemberAttribute()]
        public Double DisDipInPercentOfUn { get; set; }

        [DataMemberAttribute()]
        public Int32 RefINominal { get; set; }

        [DataMemberAttribute()]
        public UInt16 Classification { get; set; }

        /// <summary>
        /// Every event reports the same fixed text, so Value and ToFormattedString do not tell one
        /// event from another. The event's data is only in its properties.
        /// </summary>
        public override string Value
        {
            get { return "Quality Event"; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        #endregion
        /// <summary>
        /// The setters are not run here, so the enum fields start at 0. That is None for nature and
        /// both sources, and NT_1BL, not NT_NONE, for the network type.
        /// </summary>
        public CEN50160_Event()
        {
            this.m_SlidingRefVValues = new CCustomDictionary<Rennetix.Services.CEN50160_Events.ESOURCE_TYPE, Double>();
            this.m_SlidingRefUValues = new CCustomDictionary<Rennetix.Services.CEN50160_Events.ESOURCE_TYPE, Double>();
            this.m_DeltaVPercentage = new CCustomDictionary<Rennetix.Services.CEN50160_Events.ESOURCE_TYPE, Double>();
            this.m_DeltaUPercentage = new CCustomDictionary<Rennetix.Services.CEN50160_Events.ESOURCE_TYPE, Double>();
            this.m_DeltaIPercentage = new CCustomDictionary<Rennetix.Services.CEN50160_Events.ESOURCE_TYPE, UInt16>();
        }
    }

    /// <summary>
    /// A history of power-quality events in which each History entry is expected to be a
    /// CHistoValue whose CoreValue is a CEN50160_Event.
    /// </summary>
    [DataContractAttribute()]
    public class CEN50160_Events : CHistory, IEN50160_Events
    {
        #region Enums

        public enum ENATURE_TYPE : int
        {
            None = 0,
            Swell = 1,
            Sag = 2,
            CutOff = 3,
            OverLoadCurrent = 4,
            EVENT_TYPE_PERSISTENT_DEVIATION,
        }

        /// <summary>
        /// NT_NONE is the fallback that the NetworkType setter uses for every number outside 0 to
        /// 5.
        /// </summary>
        public enum ENETWORK_TYPE : int
        {
            NT_1BL = 0,
            NT_2BL = 1,
            NT_3BL = 2,
            NT_3NBL = 3,
            NT_4BL = 4,
            NT_4NBL = 5,
            NT_NONE = 6
        }

        /// <summary>
        /// Members after CutOff continue from 13. The source setters only fall back to None (0),
        /// while ESOURCE_NONE (17) passes through unchanged, so a check for no source has to
        /// consider both.
        /// </summary>
        public enum ESOURCE_TYPE : int
        {
            None = 0,
            I1 = 1,
            I2 = 2,
            I3 = 3,
            V1 = 4,
            V2 = 5,
            V3 = 6,
            U12 = 7,
            U23 = 8,
            U31 = 9,
            IN = 10,
            VN = 11,
            CutOff = 12,
            ESOURCE_IL1,
            ESOURCE_IL2,
            ESOURCE_IL3,
            ESOURCE_IN,
            ESOURCE_NONE,
            ESOURCE_UL1,
            ESOURCE_UL2,
            ESOURCE_VL1,
            ESOURCE_VL2,
            ESOURCE_VP1,
            ESOURCE_VP2,
        }

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new list on every read, so changes to the returned list do not reach History.
        /// An entry that is not a CHistoValue throws a NullReferenceException in the lambda, and a
        /// CoreValue of another type becomes a null item.
        /// </summary>
        public List<CEN50160_Event> Events
        {
            get
            {
                List<CEN50160_Event> events;

                if (History != null)
                {
                    events = History.Select(h => (h as CHistoValue).CoreValue as CEN50160_Event).ToList();
                }
                else
                {
                    events = new List<CEN50160_Event>();
                }

                return events;
            }
        }

        public List<CEN50160_Event> OrderedEvents
        {
            get
            {
                List<CEN50160_Event> events;

                // Events is rebuilt on each access, so the null check, Any and the sort each
                // project History again. OrderBy is stable, so events with equal Date keep their
                // History order, and a null item throws when its Date is read.
                if (this.Events != null && this.Events.Any())
                {
                    events = this.Events.OrderBy(e => e.Date).ToList();
                }
                else
                {
                    events = new List<CEN50160_Event>();
                }

                return events;
            }
        }
        
        #endregion

        #region Constructors

        public CEN50160_Events()
        {}

        #endregion

        #region Overrides

        /// <summary>
        /// Uses the first event in History order, not the earliest by date. An empty history gives
        /// an empty string.
        /// </summary>
        public override string Value
        {
            get
            {
                string val = String.Empty;
                if (this.Events != null && this.Events.Any())
                {
                    val = this.Events[0].ToString();
                }

                return val;
            }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        #endregion
    }
}
