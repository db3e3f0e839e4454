/*
 * Extends CQ with an optional timestamp exposed through IDateTime. The timestamp stays null until
 * it is set, and the var value, unit and text all come from CQ.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CQMinMax : CQ, IDateTime
    {
        [DataMemberAttribute()]
        public Nullable<DateTime> DateTimeValue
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

        private Nullable<DateTime> m_DateTimeValue = null;

        public CQMinMax()
        {
        }
    }
}
