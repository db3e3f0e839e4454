/*
 * Turns Modbus register reads into alarm states for one channel. ReadServiceForced stores the
 * device's declared alarm list and, when the Modbus driver exists, forwards the read to the
 * protocol. UpdateServiceValue then finds the channel's register and bit, and checks that bit in
 * three register groups that are five registers apart. Each set bit adds an active alarm whose ID
 * is looked up from device alarm codes 1, 2 and 3. UpdateServiceValue uses the alarm list set by
 * an earlier ReadServiceForced.
 */
namespace Rennetix.DirisDevice
{
    using System;
    using System.Linq;

    using Rennetix.DCSDataAccessLayer.Model;
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    /// <summary>
    /// Per-channel alarms: each of three register groups holds one bit per channel, 16 channels per
    /// register.
    /// </summary>
    public class BCMSValueChannelAlarms : DeviceValueWithParam
    {
        /// <summary>
        /// Set on each forced read; it maps device alarm codes 1 to 3 to alarm IDs.
        /// </summary>
        private DeviceAlarmsAvailable declaredAlarmsIDListForThisDevice;

        public BCMSValueChannelAlarms()
        {
            this.SetServiceValue(new CBasicAlarms(), null);
            this.m_protoValue = new ModBusValue();
        }

        #region IValue interface

        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult readResult = null;
            this.declaredAlarmsIDListForThisDevice = this.BaseDevice.AlarmsAvailable;
            ProtocolModBus protocolModbus = this.Protocol as ProtocolModBus;

            // With no driver nothing is read and null is returned.
            if (protocolModbus.Driver != null)
            {
                readResult = this.Protocol.ReadServiceForced(s_dev_name, this.Cfg, null, readParams);
            }

            return readResult;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CBasicAlarms newServiceValue;

            CChannelNumber channelNumber = cacheParam as CChannelNumber;

            ModBusValue modbusProtoValue = this.m_protoValue as ModBusValue;

            // When there is no register data, the service value is left unchanged.
            if (modbusProtoValue.ValueAsRegisters != null)
            {
                newServiceValue = this.GetOrCreateServiceValue(cacheParam, typeof(CBasicAlarms)) as CBasicAlarms;
                // Cleared first so that only the bits set in this read remain as alarms.
                newServiceValue.Alarms.Clear();

                // Channel numbers outside 1-72, or a missing parameter, fall back to channel 1.
                int cn = (channelNumber != null && channelNumber.ChannelNumber >= 1 && channelNumber.ChannelNumber <= 72) ? channelNumber.ChannelNumber : 1;
                //Register index
                int regIndex = (cn - 1) / 16;
                //1st CT bit
                int bitMask = Convert.ToInt32(Math.Pow(2, (cn - 1) % 16));

                
                // Example: channel 20 gives register index 19 / 16 = 1 and mask 2^(19 % 16) = 8,
                // so registers 1, 6 and 11 are each tested against 8.
                if ((modbusProtoValue.ValueAsRegisters[regIndex] & bitMask) == bitMask)
                {
                    newServiceValue.Alarms.Add(new CBasicAlarm() { AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.FirstOrDefault(p => p.DeviceAlarmID == 1).AlarmID, Status = true });
                }
                // The second group starts five registers later, so the read needs at least 15
                // registers.
                if ((modbusProtoValue.ValueAsRegisters[regIndex + 5 ] & bitMask) == bitMask) 
                {
                    newServiceValue.Alarms.Add(new CBasicAlarm() { AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.FirstOrDefault(p => p.DeviceAlarmID == 2).AlarmID, Status = true });
                }
                if ((modbusProtoValue.ValueAsRegisters[regIndex + 10] & bitMask) == bitMask)
                {
                    newServiceValue.Alarms.Add(new CBasicAlarm() { AlarmID = declaredAlarmsIDListForThisDevice.DeviceAlarms.FirstOrDefault(p => p.DeviceAlarmID == 3).AlarmID, Status = true });
                }
            }
        }

        #endregion
    }
}
