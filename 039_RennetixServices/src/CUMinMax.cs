/*
 * Extends CU with an optional DateTimeValue, null until set; values, text and equality come from
 * CU.
 */
using System;
using System.Runtime.Serialization;
namespace Rennetix.Services
{
    [DataContract]
    public class CUMinMax : CU, IDateTime
    {
        public CUMinMax()
        { }

        DateTime? m_DateTimeValue = null;
        [DataMember]
        public DateTime? DateTimeValue
        {
            get { return m_DateTimeValue; }
            set { m_DateTimeValue = value; }
        }
    }
}
