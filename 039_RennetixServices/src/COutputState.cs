/*
 * Carries one output's flags for data-contract transfer: its initial and current state plus reset,
 * alarm and commandable flags. The three-argument constructor sets the initial state, reset and
 * commandable flags, while current state and alarm stay false until set. Value and
 * ToFormattedString report only the initial state as "True" or "False", ignoring format and
 * provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;


namespace Rennetix.Services
{
   [DataContract]
    public class COutputState : CValue, IOutputState
    {
        public COutputState()
        { }

        /// <summary>
        /// The IsReset and IsCommandable parameters hide the properties of the same name, so their
        /// values are stored directly in the backing fields.
        /// </summary>
        public COutputState(bool state,bool IsReset,bool IsCommandable)
        {
            m_state = state;
            m_isReset = IsReset;
            m_iscommandable = IsCommandable;
        }

        bool m_state;
        [DataMember]
        public bool InitialState
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// Kept apart from InitialState; Value never reads it, so changing the current state does
        /// not change the reported text.
        /// </summary>
        bool m_currentValue;
       [DataMember]
        public bool CurrentState
        {
            get { return m_currentValue; }
            set { m_currentValue = value; }

        }

        bool m_isReset;
       [DataMember]
       public bool IsReset
       {
           get { return m_isReset; }
           set { m_isReset = value; }
       }

        /// <summary>
        /// No constructor sets this flag; it stays false until assigned or deserialised.
        /// </summary>
        bool m_alarmActive;
      [DataMember]
        public bool IsAlarmActive
        {
            get { return m_alarmActive; }
            set { m_alarmActive = value; }

        }
        bool m_iscommandable;
      [DataMember]
        public bool IsCommandable
        {
            get { return m_iscommandable; }
            set { m_iscommandable = value; }
        }


        public override string Value
        {
            get
            {
                return m_state.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }
    }

  
}
