/*
 * Turns Modbus register reads into a set of up to three active alarms for one device.
 * ReadServiceForced stores the device's declared alarm list and reads the configured registers
 * through the protocol. UpdateServiceValue then scans registers 0 to 14 in three groups of five
 * and maps each group to one declared alarm. ReadServiceForced must run before UpdateServiceValue,
 * because the declared list is assigned only there.
 */
namespace Rennetix.DirisDevice
{
    using System.Linq;

    using Rennetix.DCSDataAccessLayer.Model;
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public class BCMSValueAlarms : DeviceValue
    {
        /// <summary>
        /// Set on each forced read; it maps the fixed DeviceAlarmID values 1, 2 and 3 to the alarm
        /// IDs stored in the service value.
        /// </summary>
        private DeviceAlarmsAvailable declaredAlarmsIDListForThisDevice;

        public BCMSValueAlarms()
        {
            this.m_serviceValue = new CBasicAlarms();
            this.m_protoValue = new ModBusValue();
        }

        #region IValue interface

        /// <summary>
        /// Read a Device Value without cache mechanism
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult readResult = null;
            this.declaredAlarmsIDListForThisDevice = this.BaseDevice.AlarmsAvailable;

            ProtocolModBus protocolModbus = this.Protocol as ProtocolModBus;

            // When the Modbus driver is absent, nothing is read and null is returned.
            if (protocolModbus.Driver != null)
            {
                readResult = this.Protocol.ReadServiceForced(s_dev_name, this.Cfg, null, null);
            }

            return readResult;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CBasicAlarms newServiceValue = new CBasicAlarms();

            ModBusValue modbusProtoValue = this.m_protoValue as ModBusValue;

            // With no registers the service value ends up as a new, empty CBasicAlarms.
            if (modbusProtoValue.ValueAsRegisters != null)
            {
                //final clear
                (this.m_serviceValue as CBasicAlarms).Alarms.Clear();

                // Group 1 is registers 0-4 (DeviceAlarmID 1), group 2 is registers 5-9 (ID 2) and
                // group 3 is registers 10-14 (ID 3). The break keeps at most one alarm per group,
                // indexed by its first nonzero register. For example, if only registers 2 and 14
                // are nonzero, the result is alarms with indexes 2 and 14 for IDs 1 and 3.
                for (int i = 0; i < 5; ++i)
                {
                    if (modbusProtoValue.ValueAsRegisters[i] > 0)
                    {
                        newServiceValue.Alarms.Add(new CBasicAlarm(i) { AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.FirstOrDefault(p => p.DeviceAlarmID == 1).AlarmID, Status = true });
                        break;
                    }
                }
                for (int i = 5; i < 10; ++i)
                {
                    if (modbusProtoValue.ValueAsRegisters[i] > 0)
                    {
                        newServiceValue.Alarms.Add(new CBasicAlarm(i) { AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.FirstOrDefault(p => p.DeviceAlarmID == 2).AlarmID, Status = true });
                        break;
                    }
                }
                for (int i = 10; i < 15; ++i)
                {
                    if (modbusProtoValue.ValueAsRegisters[i] > 0)
                    {
                        newServiceValue.Alarms.Add(new CBasicAlarm(i) { AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.FirstOrDefault(p => p.DeviceAlarmID == 3).AlarmID, Status = true });
                        break;
                    }
                }       
            }

            // The cleared object is replaced here rather than refilled.
            this.m_serviceValue = newServiceValue;
        }

        #endregion
    }
}
