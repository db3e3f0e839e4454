using System.Runtime.Serialization;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Class implementing what is a polling
    /// </summary>
    [DataContract]
    public class DiagPolling : IDiagPolling
    {
        #region Private fields
        /// <summary>
        /// Backing fields are not data members; serialization goes through the Polled and
        /// DeviceName properties.
        /// </summary>
        private bool m_polled;
        private string m_device_name;
        #endregion

        #region Constructors / Destructor
        /// <summary>
        /// Contruct a polling object
        /// </summary>
        /// <param name="device_name">device label</param>
        /// <param name="polled">polling activated for the specified device</param>
        public DiagPolling(string device_name, bool polled)
        {
            m_polled = polled;
            m_device_name = device_name;
        }
        #endregion

        #region IDiagPolling members
        /// <summary>
        /// Polling information getter
        /// </summary>
        [DataMember]
        public bool Polled 
        {
            get
            {
                return m_polled;
            }

            // Protected setters still let the data contract serializer restore the value, while
            // callers can only set it through the constructor.
            protected set
            {
                m_polled = value;
            }
        }

        /// <summary>
        /// Device label getter
        /// </summary>
        [DataMember]
        public string DeviceName
        {
            get
            {
                return m_device_name;
            }

            protected set
            {
                m_device_name = value;
            }
        }
        #endregion
    }
}
