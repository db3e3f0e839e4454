using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Implements the container for HistoryTemprature.
    /// </summary>
    [DataContract]
    public class CHistoryTemprature : IHistoryItem
    {
       #region IHistoryItem Members
        

        /// <summary>
        /// Accesscor of HistoryDateTime.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HistoryDateTime
        {
            get;
            set;
        }
       /// <summary>
        /// Accesscor of IsCompletePeriod.
        /// </summary>
        [DataMember]
        public bool IsCompletePeriod
        {
            get;
            set;
        }
       #endregion

        

        /// <summary>
        /// Accesscor of IsOutOfRange to chech Temprature value is in Range or Not
        /// </summary>
        private bool m_IsOutOfRange;
       /// <summary>
       /// Marks a temperature reading that lies outside its range.
       /// </summary>
       [DataMember]
        public bool IsOutOfRange
        {
            get
            {
                return m_IsOutOfRange;
            }
            set
            {
                m_IsOutOfRange = value;
            }
        }


         /// <summary>
         /// The member name is part of the serialized contract. Keep the spelling to stay
         /// wire-compatible.
         /// </summary>
         private ITemprature m_Temprature;
        /// <summary>
        /// Accesscor of ITemprature.
        /// </summary>
        [DataMember]
        public ITemprature Temprature
        {
            get
            {
                return m_Temprature;
            }
            set
            {
                m_Temprature = value;
            }
        }
    }
}
