/*
 * Describes one state, with its identifier, name, activity, initial and current values,
 * assignment, source and availability. Value reports only CurrentState, formatted in the invariant
 * culture.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CState : CValue, IState
    {
        #region Constructors
        /// <summary>
        /// Starts available, with activity, initial state and current state at -1, so a new
        /// instance reports Value "-1". Assignment and Source stay 0. These defaults do not apply
        /// when DataContractSerializer creates the object, because it skips constructors.
        /// </summary>
        public CState()
        {
            Available = true;
            StateActivity = -1;
            InitialState = -1;
            CurrentState = -1;
        }
        #endregion
        #region Properties
        [DataMember]
        public string StateID { get; set; }
        [DataMember]
        public int StateActivity { get; set; }
        #endregion
        #region Implementation of ICoreValue
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string Value
        {
            get { return CurrentState.ToString(CultureInfo.InvariantCulture); }
        }
        #endregion
        #region IState Members

        [DataMember]
        public int InitialState { get; set; }

        [DataMember]
        public int CurrentState { get; set; }

        [DataMember]
        public int Assignment { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public Boolean Available { get; set; }

        [DataMember]
        public int Source { get; set; }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion

    }
}
