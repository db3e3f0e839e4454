/*
 * Turns one Modbus register into an apparent-power value scaled by 100. Before the service is
 * used, availability is decided by testing bits in two configuration registers read from the
 * device.
 */
using System;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class BCMSValueS : BCMSValue
    {
        public BCMSValueS()
        {
            // UpdateServiceValue casts the proto value to OneWordModBusValue, so the type created
            // here must match that cast.
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CS());
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            CS cs = GetOrCreateServiceValue(cacheParam, typeof(CS)) as CS;
            // SingleValue is multiplied by 100 before being stored; for example, a reading of 37
            // becomes a va of 3700.0.
            cs.va = (double)((m_protoValue as OneWordModBusValue).SingleValue * 100f);
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            ushort[] outputConfiguration = null;
            bool output_OK = false;

            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            // Reads two registers: index 0 comes from 0x01A8 and index 1 from 0x01A9.
            outputConfiguration = modBusProtocol.ReadOperation(0x01A8, 0x0002);
            if (outputConfiguration != null)
            {
                // Available only when bit 0 of the second register is clear and bit 11 or bit 12
                // of the first is set. For example, [0x0800, 0x0000] gives true and [0x1000,
                // 0x0001] gives false.
                if ((outputConfiguration[1] & 0x0001) != 0x0001 && ((outputConfiguration[0] & 0x0800) == 0x0800 || (outputConfiguration[0] & 0x1000) == 0x1000))
                {
                    output_OK = true;
                }
                else
                {
                    output_OK = false;
                }
            }
            // When the read returns null, the result stays false.
            return output_OK;
        }
    }
}
