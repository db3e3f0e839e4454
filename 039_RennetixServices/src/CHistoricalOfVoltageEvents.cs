/*
 * Serialisable record of one historical voltage event. It holds a phase-to-phase and a simple
 * phase voltage, each as a numeric type code with a value, plus an integer duration and an
 * optional date. It only stores what it is given, and no field is checked against another.
 */
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Both attributes only silence code-analysis warnings for this class and do not change its
    /// behaviour.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly" )]
    [System.Runtime.Serialization.DataContract]
    public class CHistoricalOfVoltageEvents
    {
        /// <summary>
        /// The two ushort fields hold codes whose meaning is set by whatever fills them; this class
        /// does not interpret them.
        /// </summary>
        private ushort m_PhaseToPhaseVoltageType;
        private double m_PhaseToPhaseVoltageValue;
        private ushort m_SimplePhaseVoltageType;
        private double m_SimplePhaseVoltageValue;
        private Int32 m_Duration;
        private Nullable<DateTime> m_Date;

        /// <summary>
        /// Sets every numeric field to zero and the date to null, the same values the fields would
        /// have by default, so a fresh record reads as an empty event.
        /// </summary>
        public CHistoricalOfVoltageEvents()
        {
            m_PhaseToPhaseVoltageType = 0;
            m_PhaseToPhaseVoltageValue = 0;
            m_SimplePhaseVoltageType = 0;
            m_SimplePhaseVoltageValue = 0;
            m_Duration = 0;
            m_Date = null;
        }

        [System.Runtime.Serialization.DataMember]
        public ushort PhaseToPhaseVoltageType
        {
            get
            {
                return m_PhaseToPhaseVoltageType;
            }

            set
            {
                m_PhaseToPhaseVoltageType = value;
            }
        }

        [System.Runtime.Serialization.DataMember]
        public double PhaseToPhaseVoltageValue
        {
            get
            {
                return m_PhaseToPhaseVoltageValue;
            }

            set
            {
                m_PhaseToPhaseVoltageValue = value;
            }
        }

        [System.Runtime.Serialization.DataMember]
        public ushort SimplePhaseVoltageType
        {
            get
            {
                return m_SimplePhaseVoltageType;
            }
            set
            {
                m_SimplePhaseVoltageType = value;
            }
        }

        [System.Runtime.Serialization.DataMember]
        public double SimplePhaseVoltageValue
        {
            get
            {
                return m_SimplePhaseVoltageValue;
            }

            set
            {
                m_SimplePhaseVoltageValue = value;
            }
        }

        [System.Runtime.Serialization.DataMember]
        public Int32 Duration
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

        /// <summary>
        /// Null until set, unlike the other members, which start at zero.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> Date
        {
            get
            {
                return m_Date;
            }

            set
            {
                m_Date = value;
            }
        }
    }
}
