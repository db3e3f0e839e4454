/*
 * Groups several IStateStatus entries into one serializable CValue. The constructor starts with an
 * empty list, which the StatesStatus setter may replace with any list, including null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatesStatus : CValue, IStatesStatus
    {
        #region Variables
        private List<IStateStatus> m_statesStatus;
        #endregion

        #region Constructors
        public CStatesStatus()
        {
            m_statesStatus = new List<IStateStatus>();
        }
        #endregion

        #region Properties
        [DataMember]
        public List<IStateStatus> StatesStatus
        {
            get { return m_statesStatus; }
            set { m_statesStatus = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // The text is the list object's ToString, so no entry's InputNumber or status
            // contributes to it.
            get { return m_statesStatus.ToString(); }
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
