/*
 * Reads and writes the type and state of an A80 device's RCM input as two Modbus registers,
 * starting at the m_Address held by the base class. The read path and the write path both call
 * CheckTheAvailablityOfThisService first. If that check fails, they return INVALID_PARAMETERS
 * without touching the device. A successful read fills the shared m_serviceValue object in place
 * and returns ServiceValue inside a CmdResultOK.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device Class
    /// </summary>
    public class DirisValueA80RCMInputSettings : DirisValueA80Configuration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueA80RCMInputSettings(XElement xml_node_param1) : base(xml_node_param1)
        {
            m_protoValue = new ModBusValueList();
            // This one instance is reused by every read, so each ReadServiceForced overwrites the
            // fields left by the previous call instead of creating a new object.
            m_serviceValue = new CSectionContentRCMInputA80();
        }

        /// <summary>
        /// Data only ever comes from ReadServiceForced, which goes to the device each time, and
        /// cacheParam is ignored.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            /*Can't work with cache*/
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentRCMInputA80 rcmSettings = m_serviceValue as CSectionContentRCMInputA80;

            // The check runs before the register read, so no Modbus traffic happens when the
            // module type does not match.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // Only the first two registers are decoded, so m_Length must be at least 2 for the
                // indexing below to work.
                UInt16[] tb = protoModBus.ReadOperation(m_Address, m_Length);

                if (tb != null)
                {
                    // Both casts are unchecked, so a raw value with no matching member is kept as
                    // an unnamed enum value.
                    rcmSettings.InputType = (RCMInputType)tb[0];
                    rcmSettings.InputState = (InputType)tb[1];


                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    // read error
                    cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                        String.Format("Unable to read the data"));
                }
            }
            else
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.INVALID_PARAMETERS,
                   String.Format("Device is not in good configuration, respective module not present"));


            return cmdResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
               ICmdResult cmdResult = null;

            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
               CSectionContentRCMInputA80 rcmSettings = value as CSectionContentRCMInputA80;
            // The check uses this object's own Cfg with the caller's protocol, and it runs before
            // the type test on value, so a missing module is reported ahead of a wrong value type.
            if (CheckTheAvailablityOfThisService(Cfg, protocol))
            {
                if (rcmSettings != null)
                {
                    // The layout mirrors the read: InputType is index 0 and InputState is index 1,
                    // and both go out in one Write starting at m_Address.
                    UInt16[] dataToWrite = new UInt16[2];
                    dataToWrite[0] = (UInt16)rcmSettings.InputType;
                    dataToWrite[1] = (UInt16)rcmSettings.InputState;
                    cmdResult = protoModBus.Write(s_dev_name, mbService, m_Address, dataToWrite); 
                }
                else
                {
                    // write error
                    cmdResult = new CmdResult(s_dev_name, service.ServiceName, (int)eCmdResult.INCOMPLETE_REQUEST,
                          String.Format("Unable to read the data"));
                }
            }
            else
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.INVALID_PARAMETERS,
                   String.Format("Device is not in good configuration, respective module not present"));


            return cmdResult;
        }

        /// <summary>
        /// The service counts as available only when GetRCMModuleType returns 0x66 for this
        /// configuration and protocol.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            return GetRCMModuleType(Cfg, protocol) == 0x66;
        }
    }
}
