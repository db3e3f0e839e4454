/*
 * Holds a boolean state and a string StateID for data-contract transfer; StateID stays null unless
 * assigned. Value reports only the boolean as "True" or "False", and ToFormattedString returns the
 * same text regardless of format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CState : CValue, IState
    {
        public CState()
        { }

        public CState(bool state)
        {
            m_state = state;
        }

        /// <summary>
        /// Not part of Value, so two states with different IDs and equal flags print the same.
        /// </summary>
        string m_stateID;
        [DataMember]
        public string StateID
        {
            get { return m_stateID; }
            set { m_stateID = value; }
        }

        bool m_state;
        [DataMember]
        public bool State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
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
    }
}
