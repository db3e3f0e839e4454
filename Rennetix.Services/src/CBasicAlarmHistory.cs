/*
 * Records one alarm history point as a time and a boolean status.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CBasicAlarmHistory : IHistoryItem
    {        
        public CBasicAlarmHistory(DateTime dateTime, bool status)
        {
            HistoryDateTime = dateTime;
            Status = status;
        }

        [DataMember]
        public DateTime? HistoryDateTime { get; private set; }

        [DataMember]
        public bool Status { get; private set; }
    }
}
