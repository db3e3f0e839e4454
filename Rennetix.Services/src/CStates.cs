/*
 * Groups several IState entries into one serializable CValue. The constructor starts with an empty
 * list, and the States setter can replace it with any list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStates : CValue, IStates 
    {
        #region Variables
        private List<IState> m_inputStates;
        #endregion

        #region Constructors
        public CStates()
        {
            m_inputStates = new List<IState>();
        }
        #endregion

        #region Properties
        [DataMember]
        public List<IState> States
        {
            get { return m_inputStates; }
            set { m_inputStates = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // The text comes from the list object's ToString, not from any entry's Value. This
            // throws if States was set to null.
            get { return m_inputStates.ToString() ; }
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
