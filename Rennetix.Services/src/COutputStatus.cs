/*
 * Wraps one OutputStatusType value as a serializable CValue. Value, and through it
 * ToFormattedString, return that value's own ToString text, ignoring format and provider. The unit
 * is always empty.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class COutputStatus : CValue, IOutputStatus
    {
        #region Variables
        /// <summary>
        /// Holds its type's default until Status is set, because the only constructor assigns
        /// nothing.
        /// </summary>
        private OutputStatusType m_Status;
        #endregion

        #region Constructors
        public COutputStatus()
        {
        }
        #endregion

        #region Data member
        [DataMember]
        public OutputStatusType Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            get { return m_Status.ToString(); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
