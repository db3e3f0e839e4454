/*
 * Handles tariff selection for a device that needs a save step. After the tariff number is written
 * to the index register, SAVE_VALUE is written to SAVE_REGISTER_ADDRESS, but only if the first
 * write succeeded. Reading and XML parsing are inherited unchanged.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class implementing handling of tariff selection for Diris A14
    /// </summary>
    public class DirisValueTariffInProgressA14 : DirisValueTariffInProgress
    {
        /// <summary>
        /// Address and value of the save write, which is sent as a single word.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 57856;
        protected const ushort SAVE_VALUE = 161;

        public DirisValueTariffInProgressA14(XElement xml_node_param) : base(xml_node_param)
        {}
        
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] regVal = new UInt16[1];
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;
            CTariffInProgress serviceValue = value as CTariffInProgress;

            if (serviceValue != null)
            {
                regVal[0] = (UInt16)serviceValue.CurrentTariffNumber;
                cmdResult = protoModBus.Write(s_dev_name, service as ServiceModBusCfg, m_TariffIndex_Address, regVal);
                if (cmdResult != null && cmdResult.Success)
                {
                    // The caller sees the save result, so a failed save is reported even though
                    // the tariff write succeeded.
                    cmdResult = this.SaveRegister(s_dev_name, service, value, protocol);
                }else
                {
                    // A failed or null tariff write is reported as code -2 rather than as the
                    // protocol's own result. It is the same code used for a wrong value type.
                    cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
                }
            }else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
            }
            return cmdResult;
        }

        /// <summary>
        /// Writes the single word SAVE_VALUE to SAVE_REGISTER_ADDRESS. The value parameter is not
        /// used.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;
            ushort[] regVal = new UInt16[1];
            regVal[0] = SAVE_VALUE;

            cmdResult = protoModBus.Write(s_dev_name, serviceModBus, SAVE_REGISTER_ADDRESS, regVal);
            return cmdResult;
        }
    }
}
