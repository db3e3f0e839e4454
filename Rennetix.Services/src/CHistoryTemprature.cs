/*
 * History entry pairing one ITemprature reading with its timestamp, whether its period was
 * complete and whether it fell outside range. It is a plain serializable data holder: nothing is
 * computed, and Temprature stays null until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoryTemprature : IHistoryItem
    {
        #region Variables
        private ITemprature m_Temprature;
        private Boolean m_IsOutOfRange;
        #endregion

        #region Constructors
        public CHistoryTemprature()
        {
        }
        #endregion


        #region Properties
        [DataMember]
        public DateTime? HistoryDateTime
        {
            get;set;
        }
        [DataMember]
        public bool IsCompletePeriod
        {
            get;
            set;
        }
        [DataMember]
        public bool IsOutOfRange
        {
            // IsOutOfRange is stored exactly as given; nothing here compares the reading with any
            // limit.
            get { return m_IsOutOfRange; }
            set { m_IsOutOfRange = value; }
        }
        [DataMember]
        public ITemprature Temprature
        {
            get { return m_Temprature; }
            set { m_Temprature = value; }
        }
        #endregion

    }
}
