using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// AlarmInProgress class. Represent svc id 'A'
    /// </summary>
    [DataContract]
    public class CAlarmInProgress
    {
        /// <summary>
        /// The name of the Alarm in the Alarm Enum Type
        /// </summary>
        string m_AlarmName;

        /// <summary>
        /// Starts with an empty name rather than null.
        /// </summary>
        public CAlarmInProgress()
        {
            m_AlarmName = string.Empty;
        }

        [DataMember]
        public string AlarmName
        {
            get { return m_AlarmName; }
            set { m_AlarmName = value; }
        }
    }
}
