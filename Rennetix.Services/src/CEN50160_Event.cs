/*
 * Describes one power-quality event record: when it occurred and how long it lasted, its threshold
 * and hysteresis, nominal references, nature, start and end sources, network type and per-source
 * maps of sliding references and deltas. The enum-typed properties check each value on set and
 * fall back to None or NT_NONE instead of throwing. The dictionaries are created empty by the
 * constructor and can be replaced wholesale. Static UInt16 codes mirror the enum ordinals for
 * callers that work with raw numbers. As a value object it reports a fixed label and an empty unit
 * rather than any of its data.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160_Event : CEventValue
                                , IEN50160Event
    {
        #region Constructor

        #region Member Variables

        /// <summary>
        /// Backing fields for the checked enum properties below. Until a setter runs they hold each
        /// enum's zero value, which is None for nature and sources and NT_1BL for the network type.
        /// </summary>
        private CEN50160_Events.ENATURE_TYPE m_Nature;
        private CEN50160_Events.ESOURCE_TYPE m_SourceStart;
        private CEN50160_Events.ESOURCE_TYPE m_SourceEnd;

        private CEN50160_Events.ENETWORK_TYPE m_NetworkType;

        /// <summary>
        /// Per-source values keyed by ESOURCE_TYPE; the current-delta map holds whole UInt16 values
        /// while the voltage maps hold doubles.
        /// </summary>
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> m_SlidingRefVValues;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> m_SlidingRefUValues;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> m_DeltaVPercentage;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> m_DeltaUPercentage;
        private CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, UInt16> m_DeltaIPercentage;
        #endregion

        /// <summary>
        /// Creates every dictionary empty so callers can add or enumerate straight after
        /// construction without a null check; only this constructor does so, and the setters below
        /// can still replace them.
        /// </summary>
        public CEN50160_Event()
        {
            m_SlidingRefVValues = new CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double>();
            m_SlidingRefUValues = new CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double>();
            m_DeltaVPercentage = new CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double>();
            m_DeltaUPercentage = new CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double>();
            m_DeltaIPercentage = new CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, UInt16>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Numeric source codes that line up with ESOURCE_TYPE ordinals: I1 is 1 in both and VN/Vn
        /// is 11 in both, while ESOURCE_TYPE.CutOff (12) has no code here.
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
        /// Nature codes 1 to 4 match ENATURE_TYPE Swell, Sag, CutOff and OverLoadCurrent; None (0)
        /// has no code.
        /// </summary>
        public static readonly UInt16 EN50160_SWELL_NATURE = 1;
        public static readonly UInt16 EN50160_SAG_NATURE = 2;
        public static readonly UInt16 EN50160_CUTOFF_NATURE = 3;
        public static readonly UInt16 EN50160_OVERLOAD_CURRENT_NATURE = 4;

        /// <summary>
        /// Network codes 0 to 5 match ENETWORK_TYPE NT_1BL through NT_4NBL; NT_NONE (6) has no
        /// code.
        /// </summary>
        public static readonly UInt16 EN50160_NT_1BL = 0;
        public static readonly UInt16 EN50160_NT_2BL = 1;
        public static readonly UInt16 EN50160_NT_3BL = 2;
        public static readonly UInt16 EN50160_NT_3NBL = 3;
        public static readonly UInt16 EN50160_NT_4BL = 4;
        public static readonly UInt16 EN50160_NT_4NBL = 5;

        [DataMember]
        public DateTime Date
        {
            get;
            set;
        }

        [DataMember]
        public TimeSpan Duration
        {
            get;
            set;
        }

        [DataMember]
        public UInt16 Threshold
        {
            get;
            set;
        }

        [DataMember]
        public UInt16 Hysteresis
        {
            get;
            set;
        }

        [DataMember]
        public int RefVNominal
        {
            get;
            set;
        }

        [DataMember]
        public int RefUNominal
        {
            get;
            set;
        }

        [DataMember]
        public int RefINominal
        {
            get;
            set;
        }

        [DataMember]
        public CEN50160_Events.ENETWORK_TYPE NetworkType
        {
            get
            {
                return m_NetworkType;
            }
            set
            {
                // Only the six real network kinds are kept. Anything else, such as a cast
                // (ENETWORK_TYPE)9 or NT_NONE itself, ends as NT_NONE, so after a set the property
                // never holds an undefined value.
                if (value == CEN50160_Events.ENETWORK_TYPE.NT_1BL || value == CEN50160_Events.ENETWORK_TYPE.NT_2BL || value == CEN50160_Events.ENETWORK_TYPE.NT_3BL
                    || value == CEN50160_Events.ENETWORK_TYPE.NT_3NBL || value == CEN50160_Events.ENETWORK_TYPE.NT_4BL || value == CEN50160_Events.ENETWORK_TYPE.NT_4NBL)
                {
                    m_NetworkType = value;
                }
                else
                {
                    m_NetworkType = CEN50160_Events.ENETWORK_TYPE.NT_NONE;
                }
            }
        }

        [DataMember]
        public CEN50160_Events.ENATURE_TYPE Nature
        {
            get
            {
                return m_Nature;
            }
            set
            {
                // Enum.IsDefined rejects casts of unlisted integers: (ENATURE_TYPE)7 is stored as
                // None rather than kept or thrown on.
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

        [DataMember]
        public CEN50160_Events.ESOURCE_TYPE SourceStart
        {
            get
            {
                return m_SourceStart;
            }
            set
            {
                // CutOff (12) passes because it is defined in ESOURCE_TYPE, while (ESOURCE_TYPE)13
                // falls back to None.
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

        [DataMember]
        public CEN50160_Events.ESOURCE_TYPE SourceEnd
        {
            get
            {
                return m_SourceEnd;
            }
            set
            {
                // Same check as SourceStart but applied on its own, so the start and end sources
                // may differ.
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

        [DataMember]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> SlidingRefVValues
        {
            get
            {
                return m_SlidingRefVValues;
            }
            // No null guard here or in the other dictionary setters: assigning null replaces the
            // constructor's empty dictionary, and later reads return null.
            set
            {
                m_SlidingRefVValues = value;
            }
        }

        [DataMember]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> SlidingRefUValues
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

        [DataMember]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> DeltaVPercentage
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

        [DataMember]
        public CCustomDictionary<CEN50160_Events.ESOURCE_TYPE, double> DeltaUPercentage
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

        [DataMember]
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

        [DataMember]
        public double DisDipInPercentOfVn
        {
            get;
            set;
        }

        [DataMember]
        public double DisDipInPercentOfUn
        {
            get;
            set;
        }

        [DataMember]
        public UInt16 Classification
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed label that carries none of the event's data; ToFormattedString returns it too,
        /// ignoring the format and provider.
        /// </summary>
        public override string Value
        {
            get { return "Quality Event"; }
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
}
