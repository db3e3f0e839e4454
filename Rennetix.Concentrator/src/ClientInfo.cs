namespace Rennetix.Concentrator
{
    using System;

    /// <summary>
    /// Client object which represents a communication channel to a Client Node (or UeM)
    /// It contains communication object (should be casted to CommunicationBaseImpl) & notification frequency
    /// </summary>
    public class ClientInfo
    {
        /// <summary>
        /// Single[default] = 1.5s
        /// Nominal[default] = Consumption notification period / 10 
        /// Abnormal[default] = Repeat notification period / 10
        /// </summary>
        private double m_FreqMilli = 1500;

        /// <summary>
        /// Represents the real notified date on the UeM (Concentrator.dll.log in the UeM)
        /// 
        /// Need by the ConcentratorManager.UpdateClientRevival
        /// to filter Alarms notification which are triggered activated by the CAN (recall by ConcentratorManager)
        /// Remember Order are : 
        /// 
        /// .Launch - (Event) -> ConcentratorManager.NotifyNewEventNoFilter_OnNewEvent -> Alarm.UpdateClientRevival (AlarmNotifyDevice - LAN)
        /// |                                  -CAN> Alarm.ActivationStateSend -> ConcentratorManager.NotifyActivationState_OnNewStateNotify -> Alarm.UpdateClientRevival (AlarmNotifyDevice - LAN)
        ///
        /// </summary>
        private DateTime m_NotifiedDate = DateTime.MinValue;

        /// <summary>
        /// Client connection object (struct of connection object)
        /// 
        /// [Mono] : SignaliR Server internal connection Object
        /// [UeM] : SignaliR Connection State (kvp : Epoch + Id client)
        /// </summary>
        private object m_ClientConx;

        /// <summary>
        /// Gets or sets ClientConx
        /// [Mono] : SignaliR Server internal connection Object
        /// [UeM] : SignaliR Connection State (kvp : Epoch + Id client)
        /// </summary>
        public object ClientConx
        {
            // Untyped; the caller must know which connection kind it holds.
            get { return this.m_ClientConx; }
            set { this.m_ClientConx = value; }
        }

        /// <summary>
        /// Gets or sets NotifiedDate
        /// Represents the real notified date on the UeM (Concentrator.dll.log in the UeM)
        ///
        /// Need by the ConcentratorManager.UpdateClientRevival
        /// to filter Alarms notification which are triggered activated by the CAN (recall by ConcentratorManager)*
        /// Remember Order are :
        ///
        /// .Launch - (Event) -> ConcentratorManager.NotifyNewEventNoFilter_OnNewEvent -> Alarm.UpdateClientRevival (AlarmNotifyDevice - LAN)
        /// |                                  -CAN> Alarm.ActivationStateSend -> ConcentratorManager.NotifyActivationState_OnNewStateNotify -> Alarm.UpdateClientRevival (AlarmNotifyDevice - LAN)
        /// </summary>
        public DateTime NotifiedDate
        {
            // Starts at DateTime.MinValue, so any real notification date compares as later.
            get { return this.m_NotifiedDate; }
            set { this.m_NotifiedDate = value; }
        }

        /// <summary>
        /// Gets or sets FreqMilli
        /// 
        /// Single[default] = 1.5s
        /// Nominal[default] = Consumption notification period / 10 
        /// Abnormal[default] = Repeat notification period / 10
        /// </summary>
        public double FreqMilli
        {
            // Milliseconds; defaults to 1500, i.e. 1.5 s.
            get { return this.m_FreqMilli; }
            set { this.m_FreqMilli = value; }
        }
    }
}
