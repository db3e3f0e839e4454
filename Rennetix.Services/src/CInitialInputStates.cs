/*
 * Collects the initial states of several inputs into one serializable CValue. The constructor
 * starts with an empty list so items can be added at once, but the setter accepts any list,
 * including null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class CInitialInputStates : CValue, IInitialInputStates
    {
        #region Variables
        private List<IInitialInputState> m_initialInputStates;
        #endregion

        #region Constructors
        public CInitialInputStates()
        {
            m_initialInputStates = new List<IInitialInputState>();
        }
        #endregion

        #region Properties
        [DataMember]
        public List<IInitialInputState> InitialInputStates
        {
            get { return m_initialInputStates; }
            set { m_initialInputStates = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // The text comes from the list object's own ToString, not from the Value of any item.
            // A null list makes this throw.
            get { return InitialInputStates.ToString(); }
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
