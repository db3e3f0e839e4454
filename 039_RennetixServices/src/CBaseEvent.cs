/*
 * Base for event records that are also CValue items: a unique identifier, an Id, a duration and an
 * occurrence count, all serialised. Its IValue text is simply the Id, with no unit. It sits
 * outside the CEvent hierarchy, whose Duration is nullable; here Duration is a plain TimeSpan that
 * defaults to zero.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.Events;

namespace Rennetix.Services
{
    [DataContract()]
    public class CBaseEvent : CValue
    {
        #region variables internes

        private string m_uniqueId;
        private string m_id;
        private TimeSpan m_duration;
        /// <summary>
        /// The occurrence count starts at zero, and as a ulong it cannot go negative.
        /// </summary>
        private ulong m_numberOfOccurency;
        #endregion

        #region declaration des attributs
        /// <summary>
        ///  UUID
        /// </summary>
        [DataMember()]
        public string UniqueEventIdentifier
        {
            get { return this.m_uniqueId; }
            set { this.m_uniqueId = value; }
        }


        [DataMember()]
        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// for Moving average event
        /// </summary>
        [DataMember()]
        public TimeSpan Duration
        {
            get { return this.m_duration; }
            set { this.m_duration = value; }
        }
        [DataMember()]
        public ulong NumberOfOccurency
        {
            get { return this.m_numberOfOccurency; }
            set { this.m_numberOfOccurency = value; }
        }


        #region Implémentation IValue
        public override string Value
        {
            // Returns the Id unchanged, so a null Id gives a null Value.
            get { return this.Id; }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Ignores both format and provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
        #endregion
        #endregion

    }
}
