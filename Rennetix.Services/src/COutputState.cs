/*
 * Carries the configuration and live flags of one output: its initial and current on/off state,
 * its reset, alarm and commandable flags, a name and a source number. Value and ToFormattedString
 * report only the initial state, as "True" or "False", so a change to CurrentState never shows in
 * them.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class COutputState : CValue, IOutputState
    {
        #region Variables
        private bool _initialState;
        private bool _currentState;
        private bool _alarmActive;
        private bool _iscommandable;
        private string _name;
        private double _source;
       
        #endregion

        #region Constructors
        public COutputState()
        {

        }
        /// <summary>
        /// Sets the initial state and clears the reset and commandable flags. CurrentState,
        /// IsAlarmActive, Name and Source keep their defaults of false, false, null and 0.
        /// </summary>
        public COutputState(bool state)
        {
            InitialState = state;
            IsReset = false;
            IsCommandable = false;
        }
        #endregion
        #region Data Member
        [DataMember]
        public bool InitialState
        {
            get { return _initialState; }
            set { _initialState = value; }
        }

        [DataMember]
        public bool CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        [DataMember]
        public bool IsReset { get; set;}

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Source { get; set; }
        [DataMember]
        public bool IsAlarmActive
        {
            get { return _alarmActive; }
            set { _alarmActive = value; }
        }
        [DataMember]
        public bool IsCommandable
        {
            get { return _iscommandable; }
            set { _iscommandable = value; }
        }
        #endregion
        #region Implementation of CValue
        public override string Value
        {
            // Boolean formatting gives "True" or "False" whatever provider is passed.
            get { return InitialState.ToString(CultureInfo.InvariantCulture); }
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
