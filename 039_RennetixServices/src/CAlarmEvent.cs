/*
 * Describes an alarm event as a serialisable CEvent: an alarm number plus a lower and an upper
 * threshold, each given as an electrical-parameter kind and a numeric value. It inherits the
 * nullable Duration from CEvent and only stores what it is given.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Rennetix.Services
{
    [DataContract]
    public class CAlarmEvent : CEvent
    {
        #region variable
        private Int32 m_alarmNumber;
        /// <summary>
        /// Enum fields hold the enum's zero value until set. The lower and upper pairs are stored
        /// independently of each other.
        /// </summary>
        private CElectricalParameter.EELECTRICALPARAMETERS m_lowerThresholdType;
        private CElectricalParameter.EELECTRICALPARAMETERS m_upperThresholdType;
        /// <summary>
        /// Both threshold values default to 0.0 until assigned.
        /// </summary>
        private Double m_lowerValue;
        private Double m_upperValue;
        #endregion
        #region Constructeur
        public CAlarmEvent()
        {

        }
        #endregion
        #region Gestion des propriétés
        /// <summary>
        /// Alarme Index
        /// </summary>
        [DataMember]
        public Int32 AlarmNumber
        {
            get { return m_alarmNumber; }
            set { m_alarmNumber = value; }
        }


        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS LowerThresholdType
        {
            get { return m_lowerThresholdType; }
            set { m_lowerThresholdType = value; }
        }
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS UpperThresholdType
        {
            get { return m_upperThresholdType; }
            set { m_upperThresholdType = value; }
        }
        [DataMember]
        public Double LowerThresholdValue
        {
            get { return m_lowerValue; }
            set { m_lowerValue = value; }
        }
        [DataMember]
        public Double UpperThresholdValue
        {
            get { return m_upperValue; }
            set { m_upperValue = value; }
        }


        #endregion
    }
}
