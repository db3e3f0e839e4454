/*
 * Wraps an EN50160EventStatus as a data-contract value object. Its plain text and formatted text
 * both come from the wrapped status, and it reports no unit.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Service;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CEN50160EventStatus : CValue, IEN50160EventStatus
    {
        [DataMemberAttribute()]
        public EN50160EventStatus EventStatus
        {
            get
            {
                return m_eventStatus;
            }
            set
            {
                m_eventStatus = value;
            }
        }

        private EN50160EventStatus m_eventStatus;

        public CEN50160EventStatus()
        {
        }

        /// <summary>
        /// Stores the status exactly as given, with no check, for callers that already hold a
        /// status.
        /// </summary>
        public CEN50160EventStatus(EN50160EventStatus eventStatus)
        {
            m_eventStatus = eventStatus;
        }

        public override string Value
        {
            get
            {
                return this.m_eventStatus.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format and provider pass unchanged to the status's own ToString overload, so
            // that type decides which format strings are accepted.
            return this.m_eventStatus.ToString(format, provider);
        }
    }
}
