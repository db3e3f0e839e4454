/*
 * Extends CTHD with an optional DateTimeValue, null until set; equality still comes from CTHD and
 * ignores the date.
 */
#region Using Statements
using System;
using System.Runtime.Serialization;
#endregion

namespace Rennetix.Services
{
    [DataContract]
    public class CTHDMinMax : CTHD, IDateTime
    {
        public CTHDMinMax()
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
