/*
 * Wraps one StatusTripState value as a serializable CValue that implements IStatusTripCount. Value
 * uses the state's plain ToString, while ToFormattedString passes its format and provider on to
 * the state's formatting overload.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatusTripState : CValue, IStatusTripCount
    {
        #region Variable
        /// <summary>
        /// Keeps its type's default until the one-argument constructor or the setter assigns it.
        /// </summary>
        private StatusTripState m_tripState;
        #endregion
        #region Constructor
        public CStatusTripState()
        {
        }
        public CStatusTripState(StatusTripState tripState)
        {
            m_tripState = tripState;
        }
        #endregion
        #region Data member

        [DataMember]
        public StatusTripState StatusTripState
        {
            get { return m_tripState; }
            set { m_tripState = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            get { return m_tripState.ToString(); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The result may therefore differ from Value when a format is supplied.
            return m_tripState.ToString(format, provider);
        }
        #endregion
    }
}
