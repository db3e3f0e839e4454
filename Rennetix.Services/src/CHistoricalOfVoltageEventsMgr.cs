/*
 * Wraps a list of CHistoricalOfVoltageEvents as a value. Both the constructor and the property
 * setter store the given list instance, and only HistoricalOfVoltageEvents is a data member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoricalOfVoltageEventsMgr : CValue
                         , IHistoricalOfVoltageEvents
    {
        #region member variables
        private List<CHistoricalOfVoltageEvents> m_HistoricalOfVoltageEventsList;
        #endregion

        #region constructors

        public CHistoricalOfVoltageEventsMgr()
        {
        }

        public CHistoricalOfVoltageEventsMgr(List<CHistoricalOfVoltageEvents> historicalOfVoltageEventsList)
        {
            m_HistoricalOfVoltageEventsList = historicalOfVoltageEventsList;
        }
        #endregion

        #region properties

        public override string DefaultUnit
        {
            get { return " "; }
        }

        public override string Value
        {
            // Prints the List type's name, not its entries, and throws a NullReferenceException
            // when no list was supplied, as after the default constructor.
            get { return m_HistoricalOfVoltageEventsList.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        [DataMember]
        public List<CHistoricalOfVoltageEvents> HistoricalOfVoltageEvents
        {
            get { return m_HistoricalOfVoltageEventsList; }
            set { m_HistoricalOfVoltageEventsList= value; }
        }
        #endregion
    }
}
