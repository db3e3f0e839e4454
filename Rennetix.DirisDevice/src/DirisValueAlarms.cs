/*
 * Reads threshold alarms from a Diris device over ModBus and turns them into a list of basic
 * alarms. ReadServiceForced first asks the subclass hook CheckModulePresence whether the service
 * can run. It then asks GetAvailableAlarmsPerOutput which outputs carry alarms, and has the
 * protocol read the configured register block. UpdateServiceValue walks that block and looks up
 * each available output's lower- and upper-threshold alarm codes in the device's declared alarm
 * list. It relies on alarmsAvailable and declaredAlarmsIDListForThisDevice set by
 * ReadServiceForced, so a read must come first.
 */
using System;
using System.Linq;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueAlarms : DeviceValue
    {
        private bool hasToReadOptions = true;
        /// <summary>
        /// Register indexes into the read block, one per available output in order; subclasses
        /// replace this default one-entry list.
        /// </summary>
        protected int[] alarmsAddressList = new int[1];
        /// <summary>
        /// Snapshot of the device's declared alarms, taken at each forced read and used to map raw
        /// alarm codes to alarm IDs.
        /// </summary>
        DeviceAlarmsAvailable declaredAlarmsIDListForThisDevice;

        /// <summary>
        /// One flag per output, refreshed at each forced read.
        /// </summary>
        private bool[] alarmsAvailable;
        public DirisValueAlarms()
            : base()
        {
            m_serviceValue = new CBasicAlarms();
            m_protoValue = new ModBusValue();
        }

        protected abstract bool[] GetAvailableAlarmsPerOutput(Protocol.Protocol protocol);
        protected abstract bool CheckModulePresence(Protocol.Protocol protocol);

        /// <summary>
        /// Returns an error result when the module check fails, and null when the ModBus driver is
        /// missing.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdRet = null;
            declaredAlarmsIDListForThisDevice = BaseDevice.AlarmsAvailable;

            //check if this service requires a module present in device configuration
            if (this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                ProtocolModBus.ProtocolModBus pModBus = Protocol as ProtocolModBus.ProtocolModBus;

                if (pModBus.Driver != null)
                {
                    // Refreshed before the read so that UpdateServiceValue walks the flags that
                    // match the registers just read.
                    alarmsAvailable = GetAvailableAlarmsPerOutput(Protocol);
                    cmdRet = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
                }
            }
            else
                cmdRet = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));

            return cmdRet;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CBasicAlarms newAlarms = new CBasicAlarms();
            ModBusValue currVal = m_protoValue as ModBusValue;
            // With no registers, the empty newAlarms still replaces the service value, so the
            // alarm list becomes empty.
            if (currVal.ValueAsRegisters != null)
            {
                // Advances only on available outputs, so alarmsAddressList entry n belongs to the
                // n-th available output; with flags {false,false,true,true}, output 2 uses entry 0
                // and output 3 uses entry 1.
                int writeIdx = 0;
                (m_serviceValue as CBasicAlarms).Alarms.Clear();
                for (int i = 0; i < alarmsAvailable.Length; i++)
                {
                    if (alarmsAvailable[i])
                    {
                        // The lower-threshold code sits at the listed index and the
                        // upper-threshold code three registers later; an entry of 10 reads
                        // registers 10 and 13.
                        int alarmIdLowerThreshold = currVal.ValueAsRegisters[alarmsAddressList[writeIdx]];
                        int alarmIdUpperThreshold = currVal.ValueAsRegisters[alarmsAddressList[writeIdx] + 3];
                        string alarmIDString = string.Empty;

                        // Zero means no active alarm; a code with no declared match yields an
                        // empty AlarmID through DefaultIfEmpty and is dropped.
                        if (alarmIdLowerThreshold > 0)
                        {
                            alarmIDString = declaredAlarmsIDListForThisDevice.DeviceAlarms.Where(s => (s.DeviceAlarmID == alarmIdLowerThreshold)).DefaultIfEmpty(new DeviceAlarmAvailable() {AlarmID = String.Empty, DeviceAlarmID = 0}).FirstOrDefault().AlarmID;
                            if (!string.IsNullOrEmpty(alarmIDString))
                                newAlarms.Alarms.Add(new CBasicAlarm(i)
                                {
                                    AlarmID = alarmIDString,
                                    Status = true
                                });
                        }
                        if (alarmIdUpperThreshold > 0)
                        {
                            alarmIDString = declaredAlarmsIDListForThisDevice.DeviceAlarms.Where(s => (s.DeviceAlarmID == alarmIdUpperThreshold)).DefaultIfEmpty(new DeviceAlarmAvailable() { AlarmID = String.Empty, DeviceAlarmID = 0 }).FirstOrDefault().AlarmID;
                            if (!string.IsNullOrEmpty(alarmIDString))
                                newAlarms.Alarms.Add(new CBasicAlarm(i)
                                {
                                    AlarmID = alarmIDString,
                                    Status = true
                                });
                        }
                        writeIdx++;
                    }
            }
            }
            // Replaces the whole value, so each update reflects only the latest register block.
            m_serviceValue = newAlarms;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return CheckModulePresence(protocol);
        }
    }
}
