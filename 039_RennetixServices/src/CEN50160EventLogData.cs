/*
 * Wraps an EN50160EventLogData so it can travel as a data-contract value object. Both its plain
 * text and its formatted text are delegated to the wrapped object, and it has no unit.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Quality;
using Rennetix.Services.Service;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CEN50160EventLogData : CValue, IEN50160EventLogData
    {

        [DataMemberAttribute()]
        public EN50160EventLogData EventLogData
        {
            get
            {
                return m_eventLogData;
            }
            set
            {
                m_eventLogData = value;
            }
        }

        private EN50160EventLogData m_eventLogData;

        public CEN50160EventLogData()
        {
        }

        public CEN50160EventLogData(EN50160EventLogData eventLogData)
        {
           
            m_eventLogData = eventLogData;
        }

        public override string Value
        {
            get
            {
               // The text comes from the wrapped object's own ToString, so any change to how that
               // type prints shows up here unchanged.
               return this.m_eventLogData.ToString();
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
            // The format string and provider are passed straight to the wrapped object's ToString
            // overload.
            return this.m_eventLogData.ToString(format, provider);
        }
    }
}
