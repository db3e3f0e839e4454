using System;
using System.Runtime.Serialization;
namespace Rennetix.Services
{
    /// <summary>
    /// Implements the container for IHistoryEvent
    /// </summary>
    [DataContract]
    public class CHistoryEvent:IHistoryItem
    {
        /// <summary>
        /// The event tied to this history timestamp.
        /// </summary>
        private CEvent m_Event;
         #region IHistoryItem Members

        /// <summary>
        /// HistoryDateTime Accessor which returns the Date And Time.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HistoryDateTime
        {
            // May be null when no timestamp is known.
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Event Accessor which returns the IEvent type object thats is nothing but the Event.
        /// </summary>
        [DataMember]
        public CEvent Event
        {
            get
            {
                return m_Event;
            }
            set
            {
                m_Event = value;
            }
        }
        

    }
}
