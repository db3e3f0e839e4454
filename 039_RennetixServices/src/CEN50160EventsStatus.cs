/*
 * Holds a list of event statuses as a data-contract value object. The list starts empty, there is
 * no unit, and the formatted text is the same as the plain text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Quality;
using Rennetix.Services.Service;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CEN50160EventsStatus : CValue, IEN50160EventsStatus
    {
        [DataMemberAttribute()]
        public List<IEN50160EventStatus> EN50160EventsStatus
        {
            get
            {
                return m_eventsStatus;
            }
            set
            {
                m_eventsStatus = value;
            }
        }

        private List<IEN50160EventStatus> m_eventsStatus;

        public CEN50160EventsStatus()
        {
            m_eventsStatus = new List<IEN50160EventStatus>();
        }

        public override string Value
        {
            get
            {
                // This is List's own ToString, which gives the type name and not the items. The
                // text therefore does not change with the list's contents, and a list set to null
                // throws here.
                return this.m_eventsStatus.ToString();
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
            return this.Value;
        }
    }
}
