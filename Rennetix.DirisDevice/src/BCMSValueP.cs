/*
 * Exposes one Modbus register as a CP power value scaled by 100. Availability comes from a
 * two-register read starting at address 424.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;
using System;

namespace Rennetix.DirisDevice
{
    public class BCMSValueP : BCMSValue
    {
        public BCMSValueP()
        {
            this.m_protoValue = new ModBus.OneWordModBusValue();
            this.SetServiceValue(new Services.CP());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var tmp = this.GetOrCreateServiceValue(cacheParam, typeof(Services.CP)) as Services.CP;
            // Example: a register value of 37 gives Watts = 3700.
            tmp.Watts = (this.m_protoValue as ModBus.OneWordModBusValue).SingleValue * 100;
        }

        public override Boolean CheckTheAvailablityOfThisService(Protocol.ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            ushort[] regisValue = null;
            Boolean isAvailabled = false;

            // 读取回路状态
            ModBus.ProtocolModBus p = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            regisValue = p.ReadOperation(UInt16.Parse("424"), 2, null);

            if (regisValue != null)
            {
                // Index 1 (address 425) needs bit 0 clear, and index 0 (address 424) needs bit
                // 0x0800 or 0x1000 set. So 0x1000 and 0x0000 give true, while 0x1000 and 0x0001
                // give false.
                if ((regisValue[1] & 0x0001) != 0x0001 && ((regisValue[0] & 0x0800) == 0x0800 || (regisValue[0] & 0x1000) == 0x1000))
                    isAvailabled = true;
            }

            return isAvailabled;
        }
    }
}
