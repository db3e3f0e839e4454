/*
 * Records whether one named device is polled; both values are set by the constructor and exposed
 * as serialised data members.
 */
using System.Runtime.Serialization;
using Rennetix.Services.Diagnostic;

namespace Rennetix.Services.Diagnostic
{
    [DataContract]
    public class DiagPolling : IDiagPolling
    {
        private bool m_polled;
        private string m_device_name;

        public DiagPolling(string device_name, bool polled)
        {
            m_polled = polled;
            m_device_name = device_name;
        }

        /// <summary>
        /// Get polled state
        /// </summary>
        [DataMember]
        public bool Polled
        {
            get { return m_polled; }
            // The protected setters mean that, outside this type and its subclasses, the values
            // are read-only after construction.
            protected set { m_polled = value; }
        }

        /// <summary>
        /// GEt device name
        /// </summary>
        [DataMember]
        public string DeviceName
        {
            get { return m_device_name; }
            protected set { m_device_name = value; }
        }
    }
}
