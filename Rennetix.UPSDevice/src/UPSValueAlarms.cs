/*
 * Turns a block of ModBus registers into the list of active alarms for an UPS. ReadServiceForced
 * stores the alarm list declared for the device in BaseDevice and then reads. UpdateServiceValue
 * walks that stored list, so the read has to have run first.
 */
using log4net;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.UPSDevice
{
    /// <summary>
    /// Implémentation spécifique d'une DeviceValue pour UPS
    /// </summary>
    public class UPSValueAlarms : DeviceValue
    {
        DeviceAlarmsAvailable declaredAlarmsIDListForThisDevice;
        private ILog m_Log = LogManager.GetLogger(typeof(UPSValueAlarms));


        public UPSValueAlarms()
        {
            m_serviceValue = new CBasicAlarms();
            m_protoValue = new ModBusValue();
        }
       public UPSValueAlarms(XElement xml_node_param)
        {
            m_serviceValue =  new CBasicAlarms();
            m_protoValue = new ModBusValue();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            declaredAlarmsIDListForThisDevice = BaseDevice.AlarmsAvailable;
            ICmdResult iCmdRes;
            iCmdRes = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            return iCmdRes;
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            //déclaration du conteneur acceuillant les alarmes déclarées
            CBasicAlarms cAlarmsInUPS = new CBasicAlarms();

            Rennetix.Services.CBasicAlarm cTemporaryAlarm;
            ModBusValue modBusValueUPS = m_protoValue as ModBusValue;

            (m_serviceValue as CBasicAlarms).Alarms.Clear();
            // When no registers have been read, the result is an empty alarm container.
            if (modBusValueUPS.ValueAsRegisters != null)
            {
                foreach (DeviceAlarmAvailable alarmAUPS in declaredAlarmsIDListForThisDevice.DeviceAlarms)
                {
                    // DeviceAlarmID selects register ID / 16 and bit ID % 16. Shifting left by 15
                    // minus the bit moves that bit to bit 15, where the 0x8000 mask tests it. For
                    // example, ID 19 reads register 1, shifts by 12 and tests bit 3.
                    UInt16 myUInt16 = modBusValueUPS.ValueAsRegisters[alarmAUPS.DeviceAlarmID / 16];
                    if (((myUInt16 << (15 - alarmAUPS.DeviceAlarmID % 16)) & 0x8000) == 0x8000)
                    {
                        cTemporaryAlarm = new CBasicAlarm { AlarmID = alarmAUPS.AlarmID, Status = true };
                        cAlarmsInUPS.Alarms.Add(cTemporaryAlarm);
                    }
                }
            }
            // Only alarms whose bit is set get an entry, and the new container replaces the
            // service value on each update.
            m_serviceValue = cAlarmsInUPS;
        }
    }
}
