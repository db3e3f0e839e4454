/*
 * Adds a nullable timestamp, null until set, to a CFreq reading. Equality is inherited from CFreq
 * and compares only the rounded Hz, so two readings with different timestamps can still compare
 * equal.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract()]
    public class CFreqMinMax : CFreq, IDateTime
    {
        #region variable
        private DateTime? m_DateTimeValue = null;
        #endregion
        #region Constructeur
        public CFreqMinMax()
            : base()
        {
        }
        #endregion
        #region Gestion des Propriétés


        #region Implementation IDateTime
        [DataMember()]
        public DateTime? DateTimeValue
        {
            get
            {
                return m_DateTimeValue;
            }
            set
            {
                m_DateTimeValue = value;
            }
        }
        #endregion

        #endregion

    }
}
