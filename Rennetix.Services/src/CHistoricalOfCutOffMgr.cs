/*
 * Wraps a list of CDateTime entries as a value. The list passed in is stored by reference, so
 * later changes by the caller show through HistoricalOfCutOff.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoricalOfCutOffMgr : CValue
                        , IHistoricalOfCutOff
    {
        #region constructors

        public CHistoricalOfCutOffMgr()
        {
        }

        public CHistoricalOfCutOffMgr(List<CDateTime> historicalOfCutOffs)
        {
            m_HistoricalOfCutOffs = historicalOfCutOffs;
        }
        #endregion

        #region properties

        private List<CDateTime> m_HistoricalOfCutOffs;

        public override string DefaultUnit
        {
            get { return " "; }
        }

        public override string Value
        {
            // List<T> does not override ToString, so this yields the list's type name. After the
            // default constructor the field is null and this throws.
            get { return m_HistoricalOfCutOffs.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        [DataMember]
        public List<CDateTime> HistoricalOfCutOff
        {
            get { return m_HistoricalOfCutOffs; }
            set { m_HistoricalOfCutOffs = value; }
        }

        #endregion
    }
}
