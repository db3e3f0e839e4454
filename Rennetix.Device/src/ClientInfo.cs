/*
 * Holds per-client notification state: an untyped connection object, the date the client was last
 * notified (DateTime.MinValue until set) and a notification period in milliseconds that defaults
 * to 1500.
 */
using System;
using Rennetix.Services;

namespace Rennetix.Device
{
    public class ClientInfo
    {
        private Object m_ClientConx;

        public Object ClientConx
        {
            get { return this.m_ClientConx; }
            set { this.m_ClientConx = value; }
        }

        private DateTime m_NotifiedDate = DateTime.MinValue;

        public DateTime NotifiedDate
        {
            get
            {
                return m_NotifiedDate;
            }
            set
            {
                m_NotifiedDate = value;
            }
        }

        private uint m_FreqMilli = 1500;

        public uint FreqMilli
        {
            get
            {
                return m_FreqMilli;
            }
            set
            {
                m_FreqMilli = value;
            }
        }
    }
}
