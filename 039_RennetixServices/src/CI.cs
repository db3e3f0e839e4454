/*
 * Extends CI with an optional date-time, serialized as DateTimeValue, so that a CI value can carry
 * a moment alongside it. The field starts as null and stays null until it is set.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{

    /// <summary>
    /// A DataContract Implementation of CIMinMax
    /// </summary>
    [DataContract] 
    public class CIMinMax : CI, IDateTime
    {
        private Nullable<DateTime> m_DateTimeValue = null;

        #region IDateTime Members
        /// <summary>
        /// DateTimeValue Accessor.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> DateTimeValue
        {
            get { return m_DateTimeValue; }
            set { m_DateTimeValue = value; }
        }

        #endregion
    }
}
