/*
 * Keeps a per-alarm history of activation and deactivation traps for an SNMP device and serves
 * filtered copies of it on request. Init collects the trap OIDs of the device's trap alarms and
 * registers this value with the trap manager for them. UpdateTrapValue matches a received trap to
 * an alarm and appends a timestamped entry under that alarm's ID. ReadServiceForced returns the
 * entries for one alarm ID that are newer than a given start time. Both paths work on the same
 * list under one lock, and UpdateServiceValue does nothing, so the list changes only through
 * UpdateTrapValue.
 */
using log4net;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using Dart.Snmp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.SNMPDevice
{
	public class SNMPValueBasicAlarmsHistory : SNMPTrapDeviceValue
	{
        private ILog _log = LogManager.GetLogger(typeof(SNMPValueBasicAlarmsHistory));
        /// <summary>
        /// Held by both ReadServiceForced and UpdateTrapValue, so copying entries out of the list
        /// never overlaps an append or the insertion of a new alarm record.
        /// </summary>
        private readonly object _thisLock = new object();

		public SNMPValueBasicAlarmsHistory()
		{
			m_protoValue = new SNMPValues();
			m_serviceValue = new CListBasicAlarmsHistory();
		}

        public override void Init()
        {
            base.Init();
            ProtocolSNMP.Device.SNMPDevice SNMPDev = this.BaseDevice as ProtocolSNMP.Device.SNMPDevice;
            List<string> oidToRegister = new List<string>();
            foreach (DeviceAlarmAvailable alarm in SNMPDev.AlarmsAvailable.DeviceAlarms)
            {
                // A coupled alarm contributes two OIDs, one for activation and one for
                // deactivation, and a simple alarm contributes one; other alarm types are not
                // registered.
                if (alarm is DeviceCoupledTrapAlarmAvailable)
                {
                    oidToRegister.Add((alarm as DeviceCoupledTrapAlarmAvailable).ActivatedAlarmOid);
                    oidToRegister.Add((alarm as DeviceCoupledTrapAlarmAvailable).DisabledAlarmOid);
                }
                else if (alarm is DeviceSimpledTrapAlarmAvailable)
                {
                    oidToRegister.Add((alarm as DeviceSimpledTrapAlarmAvailable).AlarmOid);
                }
                else
                {
                    continue;
                }
            }
            DriverSNMPMgr.Instance.TrapManager.Register(this, oidToRegister);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            CBasicAlarmsHistory alarmHistory = null;
            // A parameter that is not a CHistoryParamIdentifier, or an ID with no recorded
            // history, gives a null result rather than an error.
            CHistoryParamIdentifier historyParam = param as CHistoryParamIdentifier;
            if (historyParam != null)
            {                
                lock (_thisLock)
                {
                    CListBasicAlarmsHistory cListAlarms = m_serviceValue as CListBasicAlarmsHistory;
                    CBasicAlarmsHistory basicAlarmHistory = cListAlarms.ListAlarmsHistory.FirstOrDefault(alarmsHistory => alarmsHistory.AlarmID == historyParam.Identifier) as CBasicAlarmsHistory;
                    if (basicAlarmHistory != null)
                    {
                        // The reply is a new CBasicAlarmsHistory, so the caller never holds the
                        // list that traps append to.
                        alarmHistory = new CBasicAlarmsHistory { AlarmID = basicAlarmHistory.AlarmID };
                        // The comparison is strict, so an entry stamped exactly at StartDateTime
                        // is left out, and a start time earlier than every entry returns the whole
                        // history.
                        alarmHistory.History.AddRange(basicAlarmHistory.History.Where(historyItem => historyItem.HistoryDateTime.Value > historyParam.StartDateTime));
                        if (alarmHistory != null)
                        {
                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, alarmHistory);
                        }
                    }
                }
            }            
            return  result;
        }


        protected override void UpdateServiceValue(object cacheParam = null)
        {
           
        }

        public override void UpdateTrapValue(MessageBase receivedMessage)
        {
            string trapOid;
            string uniqueTrapIdentifier;
            ProtocolSNMP.Device.SNMPDevice SNMPDev = this.BaseDevice as ProtocolSNMP.Device.SNMPDevice;
            // The OID found here selects the alarm and is later used again to decide the activated
            // flag.
            DetermineTrapOid(receivedMessage, out trapOid, out uniqueTrapIdentifier);
            // Only listed alarms that implement IDeviceTrapAlarm are matched against the trap
            // OID; other entries in DeviceAlarms are skipped.
            DeviceAlarmAvailable deviceAlarm = SNMPDev.AlarmsAvailable.DeviceAlarms.FirstOrDefault(i => i is IDeviceTrapAlarm && (i as IDeviceTrapAlarm).IsThisDeviceAlarm(trapOid));
            if (deviceAlarm == null)
            {
                _log.WarnFormat("No alarm corresponds to this trapOid::{0}", trapOid);
                return;
            }

            _log.DebugFormat("AlarmID::{0} corresponds to this trapOid::{1}", deviceAlarm.AlarmID, trapOid);
            lock (_thisLock)
            {
                // If the list is null, the trap is dropped without a log entry.
                if ((this.m_serviceValue as CListBasicAlarmsHistory).ListAlarmsHistory != null)
                {
                    CBasicAlarmsHistory alarm = (m_serviceValue as CListBasicAlarmsHistory).ListAlarmsHistory.FirstOrDefault(a => a.AlarmID == deviceAlarm.AlarmID) as CBasicAlarmsHistory;
                    // The first trap for an alarm creates its history record, so as long as
                    // records enter only here, the list holds at most one record per AlarmID.
                    if (alarm == null)
                    {
                        alarm = new CBasicAlarmsHistory { AlarmID = deviceAlarm.AlarmID };
                        (m_serviceValue as CListBasicAlarmsHistory).ListAlarmsHistory.Add(alarm);
                    }

                    // Each entry is stamped with local time and records whether the alarm treats
                    // this OID as an activation; entries are appended in arrival order.
                    CBasicAlarmHistory alarmHistory = new CBasicAlarmHistory(DateTime.Now, (deviceAlarm as IDeviceTrapAlarm).AlarmIsActivated(trapOid));
                    alarm.History.Add(alarmHistory);
                }
            }
        }
	}
}
