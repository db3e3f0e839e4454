/*
 * Groups availability entries for several inputs or outputs into one serializable CValue. It
 * starts from an empty list that the StatesAvailable setter may replace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatesAvailable : CValue, IStatesAvailable
    {
        #region Variables
        List<IStateAvailable> m_statesAvailable;
        #endregion

        #region Constructors
        public CStatesAvailable()
        {
            m_statesAvailable = new List<IStateAvailable>();
        }
        #endregion

        #region Implementation of ICoreValue
        public override string Value
        {
            // Uses the list's own ToString rather than each entry's Value, so the entries do not
            // affect this text. A null list makes it throw.
            get { return m_statesAvailable.ToString(); }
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

        #region data member
        [DataMember]
        public List<IStateAvailable> StatesAvailable
        {
            get { return m_statesAvailable; }
            set { m_statesAvailable = value; }
        }
        #endregion
    }
}
