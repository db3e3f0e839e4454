/*
 * Abstract serialisable base for event records. Its one field is a nullable Duration, left null
 * until a subclass or caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract()]
    public abstract class CEvent
    {

        private TimeSpan? m_Duration;

        #region Constructeur

        protected CEvent(){}
        #endregion

        [DataMember()]
        public TimeSpan? Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                m_Duration = value;
            }
        }

    }
}
