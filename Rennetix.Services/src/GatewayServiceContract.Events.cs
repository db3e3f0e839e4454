/*
 * Models EN50160 power-quality events for the gateway's data contracts. CEN50160Event holds one
 * event: its threshold and hysteresis, nominal references, network type, nature, start and end
 * sources, per-source maps of sliding references and deltas, and a packed classification word. Its
 * enum-typed setters replace values outside their allowed set with a None or NT_NONE fallback
 * instead of throwing. CEN50160Events is a CHistory whose History entries are unwrapped through
 * CHistoValue.CoreValue into event lists, in stored order or by date. CRCMEventAlarm is an empty
 * subclass of CRCMEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Rennetix.Services.Quality;
using Ixvetia.Framework.Extension;

namespace Rennetix.Services
{
    #region CValue : Generic Value classes




    #endregion

    #region CEN50160Events : EN50160 Events

    /// <summary>
    /// Data-contract record for one event; every member that goes on the wire is marked DataMember,
    /// while the static constants below are not serialized.
    /// </summary>
    [DataContract]
    public class CEN50160Event : CEventValue, IEN50160Event
    {
        /// <summary>
        /// Creates all five per-source maps empty, so a freshly constructed event exposes empty
        /// maps rather than null; DataContractSerializer does not run constructors, so a
        /// deserialized event's maps come only from the payload.
        /// </summary>
        public CEN50160Event() : base()
        {
            this.m_SlidingRefVValues = new SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double>();
            this.m_SlidingRefUValues = new SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double>();
            this.m_DeltaVPercentage = new SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double>();
            this.m_DeltaUPercentage = new SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double>();
            // Unlike the other maps, this one stores ushort values, so fractional amounts cannot
            // be held.
            this.m_DeltaIPercentage = new SerializableDictionary<CEN50160Events.ESOURCE_TYPE, ushort>();
        }

        [DataMember]
        public ushort Threshold { get; set; }
        [DataMember]
        public ushort Hysteresis { get; set; }
        [DataMember]
        public int RefVNominal { get; set; }
        [DataMember]
        public int RefUNominal { get; set; }
        [DataMember]
        public int RefINominal { get; set; }

        /// <summary>
        /// These numbers equal the underlying values of ESOURCE_TYPE I1 (1) through VN (11);
        /// ESOURCE_TYPE.CutOff (12) has no matching constant.
        /// </summary>
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_I1 = 1;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_I2 = 2;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_I3 = 3;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_V1 = 4;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_V2 = 5;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_V3 = 6;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_U12 = 7;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_U23 = 8;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_U31 = 9;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_In = 10;
        public static readonly ushort EN50160_EVENT_SOURCE_VALUE_Vn = 11;

        /// <summary>
        /// These equal ENATURE_TYPE Swell (1), Sag (2), CutOff (3) and OverLoadCurrent (4).
        /// </summary>
        public static readonly ushort EN50160_SWELL_NATURE = 1;
        public static readonly ushort EN50160_SAG_NATURE = 2;
        public static readonly ushort EN50160_CUTOFF_NATURE = 3;
        public static readonly ushort EN50160_OVERLOAD_CURRENT_NATURE = 4;

        /// <summary>
        /// These equal ENETWORK_TYPE NT_1BL (0) through NT_4NBL (5); NT_NONE (6) has no constant.
        /// </summary>
        public static readonly ushort EN50160_NT_1BL = 0;
        public static readonly ushort EN50160_NT_2BL = 1;
        public static readonly ushort EN50160_NT_3BL = 2;
        public static readonly ushort EN50160_NT_3NBL = 3;
        public static readonly ushort EN50160_NT_4BL = 4;
        public static readonly ushort EN50160_NT_4NBL = 5;

        /// <summary>
        /// The enum's zero member is NT_1BL, so an event whose setter has never run reports NT_1BL,
        /// not NT_NONE.
        /// </summary>
        private CEN50160Events.ENETWORK_TYPE m_NetworkType;
        [DataMember]
        public CEN50160Events.ENETWORK_TYPE NetworkType
        {
            get { return m_NetworkType; }

            set
            {
                // Only the six named topologies are stored; anything else, for example
                // (ENETWORK_TYPE)9, becomes NT_NONE.
                if (value == CEN50160Events.ENETWORK_TYPE.NT_1BL ||
                    value == CEN50160Events.ENETWORK_TYPE.NT_2BL ||
                    value == CEN50160Events.ENETWORK_TYPE.NT_3BL ||
                    value == CEN50160Events.ENETWORK_TYPE.NT_3NBL ||
                    value == CEN50160Events.ENETWORK_TYPE.NT_4BL ||
                    value == CEN50160Events.ENETWORK_TYPE.NT_4NBL)
                {
                    m_NetworkType = value;
                }
                else
                {
                    m_NetworkType = CEN50160Events.ENETWORK_TYPE.NT_NONE;
                }
            }
        }

        
        /// <summary>
        /// Defaults to None because None is the enum's zero value.
        /// </summary>
        CEN50160Events.ENATURE_TYPE m_Nature;

        [DataMember]
        public CEN50160Events.ENATURE_TYPE Nature
        {
            get { return m_Nature; }
            set
            {
                // Any undefined numeric value, for example (ENATURE_TYPE)7, is stored as None
                // instead of being rejected.
                if (Enum.IsDefined(typeof(CEN50160Events.ENATURE_TYPE), value))
                {
                    m_Nature = value;
                }
                else
                {
                    m_Nature = CEN50160Events.ENATURE_TYPE.None;
                }
            }
        }

        private CEN50160Events.ESOURCE_TYPE m_SourceStart;

        [DataMember]
        public CEN50160Events.ESOURCE_TYPE SourceStart
        {
            get { return m_SourceStart; }
            set
            {
                // CutOff (12) is a defined member, so it is accepted as a source; (ESOURCE_TYPE)13
                // would become None.
                if (Enum.IsDefined(typeof(CEN50160Events.ESOURCE_TYPE), value))
                {
                    m_SourceStart = value;
                }
                else
                {
                    m_SourceStart = CEN50160Events.ESOURCE_TYPE.None;
                }
            }
        }

        private CEN50160Events.ESOURCE_TYPE m_SourceEnd;

        [DataMember]
        public CEN50160Events.ESOURCE_TYPE SourceEnd
        {
            get{ return m_SourceEnd;} 
            set
            {
                // Uses the same rule as SourceStart, so start and end are validated independently
                // and may differ.
                if (Enum.IsDefined(typeof(CEN50160Events.ESOURCE_TYPE), value))
                {
                    m_SourceEnd = value;
                }
                else
                {
                    m_SourceEnd = CEN50160Events.ESOURCE_TYPE.None;
                }
            }
        }

        private SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> m_SlidingRefVValues;

        [DataMember]
        public SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> SlidingRefVValues
        {
            get { return m_SlidingRefVValues; }
            // The setter replaces the whole map without validation, so a caller can assign null.
            set { m_SlidingRefVValues = value; }
        }

        private SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> m_SlidingRefUValues;

        [DataMember]
        public SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> SlidingRefUValues
        {
            get { return m_SlidingRefUValues; }
            set { m_SlidingRefUValues = value; }
        }

        private SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> m_DeltaVPercentage;

        [DataMember]
        public SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> DeltaVPercentage
        {
            get { return m_DeltaVPercentage; }
            set
            {
                m_DeltaVPercentage = value;
            }
        }

        private SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> m_DeltaUPercentage;

        /// <summary> 
        /// Swell/Sag Severity in percentage 
        /// </summary> 
        [DataMember]
        public SerializableDictionary<CEN50160Events.ESOURCE_TYPE, double> DeltaUPercentage { get { return m_DeltaUPercentage; } set { m_DeltaUPercentage = value; } }

        private SerializableDictionary<CEN50160Events.ESOURCE_TYPE, ushort> m_DeltaIPercentage;

        /// <summary> 
        /// Overload current Severity in Irms Absolute Value 
        /// </summary> 
        [DataMember]
        public SerializableDictionary<CEN50160Events.ESOURCE_TYPE, ushort> DeltaIPercentage { get { return m_DeltaIPercentage; } set { m_DeltaIPercentage = value; } }

        [DataMember]
        public double DisDipInPercentOfVn { get; set; }
        
        [DataMember]
        public double DisDipInPercentOfUn { get; set; }

        /// <summary> 
        /// Swell/Sag EN50160 Voltage classification (Class 1,2,3,4 fot type A and B) 
        /// bits[7 .. 6] --> Final classification type B 
        /// bits[5 .. 3] --> Transient classification type B 
        /// bits[2 .. 0] --> Final classification type A 
        /// </summary> 
        [DataMember]
        public ushort Classification { get; set; }

        /// <summary>
        /// Returns the same fixed text for every event, whatever data it carries; ToFormattedString
        /// ignores both format and provider and returns that text.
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
    }

    /// <summary>
    /// CEN50160Events class 
    /// </summary>
    [DataContract]
    public class CEN50160Events : CHistory, IEN50160Events
    {
        public enum ENATURE_TYPE
        {
            None = 0x00,
            Swell,
            Sag,
            CutOff,
            OverLoadCurrent,
        };

        /// <summary>
        /// Beyond the measured channels, CutOff is also a member, so a source can name a cut-off
        /// rather than a phase or line.
        /// </summary>
        public enum ESOURCE_TYPE
        {
            None = 0x00,
            I1,
            I2,
            I3,
            V1,
            V2,
            V3,
            U12,
            U23,
            U31,
            IN,
            VN,
            CutOff,
        };

        /// <summary>
        /// NT_NONE is placed last, so the valid topologies occupy 0 to 5.
        /// </summary>
        public enum ENETWORK_TYPE
        {
            NT_1BL = 0x00,
            NT_2BL,
            NT_3BL,
            NT_3NBL,
            NT_4BL,
            NT_4NBL,
            NT_NONE,
        };

        /// <summary>
        /// A new list is built on every read. Each History entry is cast to CHistoValue, and its
        /// CoreValue is cast with 'as', so a CoreValue of another type becomes a null element. A
        /// null History yields an empty list, so this never returns null.
        /// </summary>
        public List<CEN50160Event> Events
        {
            get
            {
                if (this.History != null)
                {
                    return this.History.Select(h => ((h as CHistoValue).CoreValue) as CEN50160Event).ToList();
                }
                else
                {
                    return new List<CEN50160Event>();
                }
            }
        }

        /// <summary>
        /// Rebuilds Events on each access, then sorts ascending by Date. OrderBy is stable, so
        /// events with equal dates keep their History order. The result is a new list, so modifying
        /// it leaves History unchanged.
        /// </summary>
        public List<CEN50160Event> OrderedEvents
        {
            get
            {
                if (this.Events != null && this.Events.Any())
                {
                    return this.Events.OrderBy(e => e.Date).ToList();
                }
                else
                {
                    return new List<CEN50160Event>();
                }
            }
        }


        public CEN50160Events()
        {
        }

        #region properties

        /// <summary>
        /// Uses the first event in History order, not the date-ordered one, and its ToString; it
        /// returns an empty string when there are no events.
        /// </summary>
        public override string Value
        {
            get
            {
                string ret = string.Empty;
                if (this.Events != null && this.Events.Any())
                {
                    ret = this.Events[0].ToString();
                }

                return ret;
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion
    }
    #endregion

    #region CRCMEvents : RCM

    /// <summary>
    /// CRCMEventAlarm class 
    /// </summary>
    [DataContract]
    public class CRCMEventAlarm : CRCMEvent
    {
        #region constructors
        /// <summary>
        /// Adds no members of its own; it only gives CRCMEvent a separate data-contract type with a
        /// public parameterless constructor.
        /// </summary>
        public CRCMEventAlarm()
        {
        }
        #endregion
    }

    #endregion

    #region CRCMEvents : Residual Current monitoring

    #endregion
}
