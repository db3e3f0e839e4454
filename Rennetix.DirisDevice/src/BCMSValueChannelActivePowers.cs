/*
 * Builds a CValueList of CP power entries from a block of per-channel Modbus registers. Each
 * register is scaled by 10 or 100, chosen by a flag bit read from address 425 on every update.
 * With a CChannelNumberList, UpdateServiceValue keeps one slot per requested channel; without one,
 * it walks the block up to the first 0xFFFF. CheckTheAvailablityOfThisService reads the same
 * address and offers the service only while its bit 0 is clear.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;
using System.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class BCMSValueChannelActivePowers : BCMSValue
    {
        public BCMSValueChannelActivePowers()
        {
            this.m_protoValue = new ModBus.ModBusValue();
            this.SetServiceValue(new Services.CValueList());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var modBusValue = this.m_protoValue as ModBus.ModBusValue;

            var pList = cacheParam as Services.CChannelNumberList;

            ushort[] regisValue = null;

            // 几个回路
            Services.CP tmp;
            // The list is cleared before filling, so each update rebuilds it and no entries from
            // an earlier update remain.
            var listTmp = this.GetOrCreateServiceValue(cacheParam, typeof(Services.CValueList)) as Services.CValueList;
            listTmp.ValueList.Clear();

            // The channel count is the number of registers in the block; a register of 0xFFFF
            // marks an unused channel.
            var channelCount = modBusValue.ValueAsRegisters.Count();

            // 读取是否下置发送10W，还是100W
            ushort receive = 0;
            bool sendTenPower = false;
            ModBus.ProtocolModBus pMod = this.Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            // This is an extra Modbus read on every update, and a null result keeps the factor at
            // 100. Example: a read of 0x0041 has bit 0x0040 set, so a channel register of 250
            // becomes CP(2500) rather than CP(25000).
            regisValue = pMod.ReadOperation(UInt16.Parse("425"), 1, null);
            if (regisValue != null)
            {
                receive = regisValue[0];
                if ((receive & 0x0040) == 0x0040)
                    sendTenPower = true;
            }

            if (pList != null)
            {
                foreach (var item in pList.ChannelNumberList)
                {
                    // Requested channel numbers are 1-based. A channel beyond the count or unused
                    // adds null, so list positions still match the requested list.
                    if (item <= channelCount && modBusValue.ValueAsRegisters[item - 1] != 0xffff)
                    {
                        // The ushort register is promoted to int before scaling, so even 0xFFFE ×
                        // 100 = 6,553,400 does not wrap.
                        if (sendTenPower)
                            tmp = new Services.CP((modBusValue.ValueAsRegisters[item - 1]) * 10);
                        else
                            tmp = new Services.CP((modBusValue.ValueAsRegisters[item - 1]) * 100);

                        listTmp.ValueList.Add(tmp);
                    }
                    else
                    {
                        listTmp.ValueList.Add(null);
                    }
                }
            }
            else
            {
                // Without a channel list the block is read in order and stops at the first 0xFFFF,
                // so later channels are dropped: [3, 0xFFFF, 7] yields one entry.
                foreach (var item in modBusValue.ValueAsRegisters)
                {
                    if (item != 0xffff)
                    {
                        if (sendTenPower)
                            tmp = new Services.CP(item * 10);
                        else
                            tmp = new Services.CP(item * 100);

                        listTmp.ValueList.Add(tmp);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        public override Boolean CheckTheAvailablityOfThisService(Protocol.ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            ushort[] regisValue = null;
            Boolean isAvailabled = false;

            // 读取回路状态
            ModBus.ProtocolModBus p = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            // A null read gives false; otherwise bit 0 set at address 425 makes the service
            // unavailable.
            regisValue = p.ReadOperation(UInt16.Parse("425"), 1, null);

            if (regisValue != null)
            {
                if ((regisValue[0] & 0x0001) != 0x0001)
                    isAvailabled = true;
            }

            return isAvailabled;
        }
    }
}
