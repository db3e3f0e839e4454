/*
 * Decides whether the date-and-time service is available by reading four consecutive option
 * registers over Modbus and looking for the memory module option value among them. A null read
 * makes the service unavailable.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueA40CurDateTime : DirisValueCurDateTime
    {
        public const int OPTIONS_START_ADDRESS = 257+1;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
        public const ushort MEMORY_MODULE_OPTION = 64;
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] reqvalue = null;
            bool bRet = false;
            var p_mb = protocol as ProtocolModBus.ProtocolModBus;
            reqvalue = p_mb.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (reqvalue != null)
            {
                foreach(var v in reqvalue)
                    if(v== MEMORY_MODULE_OPTION) { bRet = true; break; }
            }
            return bRet;
        }
    }
}
