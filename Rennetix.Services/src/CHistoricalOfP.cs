/*
 * Holds a date-keyed dictionary of CP values as a value object, keeping the caller's dictionary
 * instance rather than a copy, so each date maps to at most one CP.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoricalOfP : CValue
                        , IHistoricalOfP
    {
        #region constructors

        public CHistoricalOfP()
        {
        }

        public CHistoricalOfP(Dictionary<DateTime, CP> historicalOfP)
        {
            m_historicalOfP = historicalOfP;
        }
        #endregion

        #region properties

        private Dictionary<DateTime, CP> m_historicalOfP;
        public override string Value
        {
            // Dictionary does not override ToString, so this gives the type name. After the
            // default constructor the field is null and reading Value throws.
            get { return m_historicalOfP.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return " "; }
        }

        [DataMember]
        public Dictionary<DateTime, CP> HistoricalOfP
        {
            get { return m_historicalOfP; }
            set { m_historicalOfP = value; }
        }

        #endregion
    }
}
