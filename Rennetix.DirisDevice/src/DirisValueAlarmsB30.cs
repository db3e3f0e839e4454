/*
 * Reads a configured number of alarm records, one ModBus read per record, and builds the alarm
 * list directly inside ReadServiceForced. The record count and the register stride between records
 * come from XML attributes given to the constructor. Each record supplies a status word and a
 * two-register service ID. The ID is matched against the device's declared alarms to get the
 * AlarmID. UpdateServiceValue does nothing, so the list built during the read is the service
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueAlarmsB30 : DeviceValue
    {
        public const string XML_ATTR_OCCURENCE = "Occurences";
        public const string XML_ATTR_OCCURENCE_OFFSET = "OccurencesOffset";

        /// <summary>
        /// Number of records to read; stays 0 when the attribute is missing or unparsable, and then
        /// no record is read.
        /// </summary>
        private ushort m_Occurences;
        /// <summary>
        /// Register distance between the starts of consecutive records.
        /// </summary>
        private ushort m_OccurencesOffset;
        /// <summary>
        /// Index of the status word within one record; any non-zero value marks the alarm active.
        /// </summary>
        const ushort ALARM_STATUS_OFFSET = 1;
        /// <summary>
        /// The service ID spans record words 8 and 9, so a record needs at least ten registers.
        /// </summary>
        const ushort ALARM_SERVICEID_OFFSET = 8;

        DeviceAlarmsAvailable declaredAlarmsIDListForThisDevice;

        public DirisValueAlarmsB30(XElement xml_node_param)
            : base()
        {
            m_serviceValue = new CBasicAlarms();
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                var addrAttrib = xml_node_param.Attribute(XML_ATTR_OCCURENCE);
                if (addrAttrib != null)
                {
                    ushort.TryParse(addrAttrib.Value, out m_Occurences);
                }

                addrAttrib = xml_node_param.Attribute(XML_ATTR_OCCURENCE_OFFSET);
                if (addrAttrib != null)
                {
                    ushort.TryParse(addrAttrib.Value, out m_OccurencesOffset);
                }
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdRet = null;
            ushort[] readValues;
            ushort alarmStatus = 0;
            long alarmServiceId = 0;
            bool[] alarmsAvailable = new bool[0];
           
            (m_serviceValue as CBasicAlarms).Alarms = new List<IBasicAlarm>();
            declaredAlarmsIDListForThisDevice = BaseDevice.AlarmsAvailable;
            ModBusValue currVal = m_protoValue as ModBusValue;
            ProtocolModBus.ProtocolModBus pModBus = Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg ModBusCfg = Cfg as ServiceModBusCfg;

            //check if this service requires a module present in device configuration
            if (this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                if (pModBus != null && pModBus.Driver != null)
                {
                    alarmsAvailable = GetAvailableAlarmsPerOutput(Protocol);
                    for (int i = 0; i < alarmsAvailable.Length; i++)
                    {
                        // With StartAddress 1000 and a stride of 20, record 2 is read at 1040.
                        UInt16 devAddr = (UInt16)(ModBusCfg.StartAddress + (i * m_OccurencesOffset));
                        readValues = pModBus.ReadOperation(devAddr, ModBusCfg.Len);
                        // A read that is null or of the wrong length adds no alarm for that index.
                        if (readValues != null && readValues.Length == ModBusCfg.Len)
                        {
                            alarmStatus = readValues[ALARM_STATUS_OFFSET];
                            // Unlike the threshold base class, a record with no declared match is
                            // still added, with an empty AlarmID.
                            alarmServiceId = (new TwoWordsModBusValue(readValues[ALARM_SERVICEID_OFFSET],
                                readValues[ALARM_SERVICEID_OFFSET + 1]).UIntValue);
                            (m_serviceValue as CBasicAlarms).Alarms.Add(new CBasicAlarm(i)
                            {
                                AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.Where(s => (s.DeviceAlarmID == alarmServiceId)).DefaultIfEmpty(new DeviceAlarmAvailable() { AlarmID = String.Empty , DeviceAlarmID = 0}).FirstOrDefault().AlarmID,
                                Status = (alarmStatus > 0)
                            });

                            cmdRet = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                        }
                        else
                        {
                            cmdRet = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));
                        }
                    }
                    // Overrides any per-record error set in the loop, so the result is OK once the
                    // driver is present and holds only the records that read correctly.
                    cmdRet = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    cmdRet = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));
                }
            }
            else
                cmdRet = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));

            return cmdRet;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return CheckModulePresence(protocol);
        }

        /// <summary>
        /// One true flag per configured record; the protocol is not consulted.
        /// </summary>
        public bool[] GetAvailableAlarmsPerOutput(Protocol.Protocol protocol)
        {
            return Enumerable.Range(0, m_Occurences).Select(idx => true).ToArray();
        }

        /// <summary>
        /// Always true, so the availability check never blocks this service.
        /// </summary>
        public bool CheckModulePresence(Protocol.Protocol protocol)
        {
            return true;
        }
    }
}
