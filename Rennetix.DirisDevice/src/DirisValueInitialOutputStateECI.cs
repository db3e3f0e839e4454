/*
 * Initial output state writing for ECI devices, which must unlock the device before anything else
 * is written. WriteServiceForced restores the base save address and value, then writes an unlock
 * sequence at 0xE300. Only if that succeeds does it write each Reset entry at start address plus
 * offset, followed by the save register. A value that is not a CInitialOutputStates returns code
 * -2 without any bus traffic.
 */
using System;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValueInitialOutputStateECI : DirisValueInitialOutputState
    {
        const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;//58112
        private log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(DirisValueInitialOutputStateECI));
        public DirisValueInitialOutputStateECI(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Writes a fixed two-register sequence beginning at UNLOCK_REGISTER_ADDRESS, so the words
        /// land at that address and the next one. protocol must be a ProtocolModBus.
        /// </summary>
        public ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            ushort[] _QValue = new ushort[2];
            _QValue[0] = 0x1AA9;//6825
            _QValue[1] = 0x0000;//0
            result = protocolModBus.Write(s_dev_name, serviceModBusCfg, UNLOCK_REGISTER_ADDRESS, _QValue);

            return result;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ushort index = 0;
            ICmdResult result = null;
            // Reset on every call, so values set earlier through the properties do not carry into
            // this write.
            SaveRegisterAddress = 0xE200;//57856;
            SaveRegisterValue = 0xA1;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CInitialOutputStates serviceValue = value as CInitialOutputStates;
            if (serviceValue != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                // If the unlock returns null or fails, that result is returned unchanged and no
                // output or save write is attempted.
                if (result != null && result.Success)
                {

                    ushort[] _QValue = new ushort[1];
                    ICmdResult failedResult = null;
                    //on envoie que les données dont les reset sont a true
                    foreach (CInitialOutputState _val in serviceValue.InitialOutputStates)
                    {
                        ushort addressFromConfService = ((service as ServiceModBusFrameCfg).StartAddress);
                        // index advances for every entry, including skipped ones, keeping each
                        // entry tied to the offset at the same position.
                        ushort modbusAddress = (ushort)(addressFromConfService + outputAddressPerOutputSettings[index++]);
                        if (_val.Reset)
                        {
                            _QValue[0] = Convert.ToUInt16(_val.InitialOutputState);
                            result = protocolModBus.Write(s_dev_name, serviceModBusCfg, modbusAddress, _QValue);
                            if (failedResult == null && result != null && !result.Success)
                                failedResult = result;
                        }
                    }
                    // Runs after the loop whatever each write returned; the first failed write is
                    // reported, else the save result.
                    result = SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);
                    if (failedResult != null)
                        result = failedResult;
                }
            }
            else
            {
                // Reached for a null value or any type other than CInitialOutputStates.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }
        
    }
}
