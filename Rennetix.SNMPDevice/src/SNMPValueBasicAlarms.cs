/*
 * Tracks whether each trap-driven alarm of a device is active. Init collects the trap OIDs of the
 * owning SNMPDevice's alarms and registers this value with the trap manager for them: two OIDs for
 * a coupled alarm and one for a simple alarm. For each incoming trap, the OID is matched to an
 * alarm, whose entry in the shared CBasicAlarms is then created or updated under a lock.
 */
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Device;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services.Alarm;
using Dart.Snmp;
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.DCSDataAccessLayer.Model;
using log4net;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.SNMPDevice
{
	/// <summary>
	/// Holds the current status of each alarm, set only by traps; reads return the stored object
	/// without querying the device.
	/// </summary>
	public class SNMPValueBasicAlarms : SNMPTrapDeviceValue
    {
        private ILog _log = LogManager.GetLogger(typeof(SNMPValueBasicAlarms));
        /// <summary>
        /// Guards the Alarms list against concurrent UpdateTrapValue calls.
        /// </summary>
        private readonly object _thisLock = new object();

        public SNMPValueBasicAlarms()
        {
            m_protoValue = new SNMPValues();
            // Traps are recorded only while this object's Alarms list is non-null; otherwise they
            // are dropped without a log entry.
            m_serviceValue = new CBasicAlarms();
        }

        /// <summary>
        /// Requires BaseDevice to be an SNMPDevice whose AlarmsAvailable is already filled.
        /// </summary>
        public override void Init()
        {
            base.Init();
            ProtocolSNMP.Device.SNMPDevice SNMPDev = this.BaseDevice as ProtocolSNMP.Device.SNMPDevice;
            List<string> oidToRegister = new List<string>();
            foreach (DeviceAlarmAvailable alarm in SNMPDev.AlarmsAvailable.DeviceAlarms)
            {               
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
                    // Alarm kinds that are neither coupled nor simple trap alarms register no OID.
                    continue;
                }
            }
            // One call registers the whole list; a device with no trap alarms registers an empty
            // list.
            DriverSNMPMgr.Instance.TrapManager.Register(this, oidToRegister);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The param is ignored, and the result is always OK.
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, m_serviceValue);
        }

        public override void UpdateTrapValue(MessageBase receivedMessage)
        {
            string trapOid;
            string uniqueTrapIdentifier;
            ProtocolSNMP.Device.SNMPDevice SNMPDev = this.BaseDevice as ProtocolSNMP.Device.SNMPDevice;
            // Only the trap OID is used for matching here; the unique identifier is not used.
            DetermineTrapOid(receivedMessage, out trapOid, out uniqueTrapIdentifier);            
            // The first alarm whose IsThisDeviceAlarm accepts the OID is taken, so list order
            // decides between overlapping matches.
            DeviceAlarmAvailable deviceAlarm = SNMPDev.AlarmsAvailable.DeviceAlarms.FirstOrDefault(i => i is IDeviceTrapAlarm && (i as IDeviceTrapAlarm).IsThisDeviceAlarm(trapOid));
            if (deviceAlarm == null)
            {
                // An unknown OID leaves every stored status unchanged.
                _log.WarnFormat("No alarm corresponds to this trapOid::{0}",trapOid);
                return;
            }

            _log.DebugFormat("AlarmID::{0} corresponds to this trapOid::{1}", deviceAlarm.AlarmID, trapOid);
            // The lock keeps two traps for the same new alarm from adding it twice.
            lock (_thisLock)
            {
                if ((this.m_serviceValue as CBasicAlarms).Alarms != null)
                {
                    // Entries are matched by AlarmID. For example, the first trap for AlarmID 7
                    // adds an entry, and later traps for 7 reuse it.
                    CBasicAlarm alarm = (this.m_serviceValue as CBasicAlarms).Alarms.FirstOrDefault(a => a.AlarmID == deviceAlarm.AlarmID) as CBasicAlarm;
                    if (alarm == null)
                    {
                        alarm = new CBasicAlarm { AlarmID = deviceAlarm.AlarmID };
                        (this.m_serviceValue as CBasicAlarms).Alarms.Add(alarm);
                    }
                    // Stamped with local time on every matched trap, whether it activates or
                    // clears the alarm.
                    alarm.LastUpdateDate = DateTime.Now;
                    // The status follows the latest trap only; the order in which traps arrive
                    // decides the final state.
                    alarm.Status = (deviceAlarm as IDeviceTrapAlarm).AlarmIsActivated(trapOid);
                }
            }
        }

        /// <summary>
        /// Left empty: there is nothing to poll.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

    }
}
