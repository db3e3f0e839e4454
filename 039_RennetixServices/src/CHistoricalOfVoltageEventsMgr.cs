/*
 * Holds a list of CHistoricalOfVoltageEvents as a data-contract value object. The list is stored
 * by the reference given, and both Value and ToFormattedString return the list's own ToString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CHistoricalOfVoltageEventsMgr : CValue, IHistoricalOfVoltageEvents
    {
        [DataMemberAttribute()]
        public List<CHistoricalOfVoltageEvents> HistoricalOfVoltageEvents
        {
            get
            {
                return m_HistoricalOfVoltageEventsList;
            }
            set
            {
                m_HistoricalOfVoltageEventsList = value;
            }
        }

        private List<CHistoricalOfVoltageEvents> m_HistoricalOfVoltageEventsList;

        /// <summary>
        /// Leaves the list null, so reading Value on an instance built this way throws until
        /// HistoricalOfVoltageEvents is set.
        /// </summary>
        public CHistoricalOfVoltageEventsMgr()
        {
        }

        public CHistoricalOfVoltageEventsMgr(List<CHistoricalOfVoltageEvents> historicalOfVoltageEventsList)
        {
            m_HistoricalOfVoltageEventsList = historicalOfVoltageEventsList;
        }
        public override string DefaultUnit
        {
            // The unit is a single space, not an empty string as in the other value types.
            get { return " "; }
        }


        public override string Value
        {
            get { return this.m_HistoricalOfVoltageEventsList.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
