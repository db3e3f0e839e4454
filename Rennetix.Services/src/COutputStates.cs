/*
 * Holds a list of output states as a data-contract value, with States as its one serialized
 * member, and supplies the CValue text members, which describe that list rather than the
 * individual states.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class COutputStates : CValue, IOutputStates
    {
        #region Variables
        /// <summary>
        /// Backs States; the getter hands out this same list, so a caller who adds to it changes
        /// this object directly.
        /// </summary>
        private List<IOutputState> m_inputStates;
        #endregion

        #region Constructors
        public COutputStates()
        {
            // Starts empty; the setter can still assign null.
            m_inputStates = new List<IOutputState>();
        }
        #endregion

        #region Data memeber
        [DataMember]
        public List<IOutputState> States
        {
            get { return m_inputStates; }
            set { m_inputStates = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // Gives the list's type name, not the output states.
            get { return m_inputStates.ToString(); }
        }
        /// <summary>
        /// Format and provider are ignored, so every call returns exactly the Value text.
        /// </summary>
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
