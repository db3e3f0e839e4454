/*
 * Reads and writes the G50 RF settings (selected channel, sub-network and mode) as three
 * consecutive registers at m_Address. Reading maps the mode word to RFMode, and writing maps it
 * back before the unlock, write and save sequence. UpdateServiceValue is empty, so the service
 * value changes only through ReadServiceForced.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50RFServices : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// RFCommand Details Address
        /// </summary>
        private const ushort RF_COMMAND_ADDRESS = 0x9040;

        /// <summary>
        /// Available RF Scan result Details Address
        /// </summary>
        protected const ushort AVAILABLE_RF_SCAN_ADDRESS = 0x9100;
        /// <summary>
        /// The scan result block is 15 registers starting at 0x9100.
        /// </summary>
        protected const ushort AVAILABLE_RF_SCAN_LENGTH = 0x000F;
        /// <summary>
        /// Command Value for FreeScan
        /// </summary>
        private const int rfCommandValue = 2;//command for free scan
        public DirisValueG50RFServices(XElement xml_node_param) : base(xml_node_param)
        {
            // Uses a ModBusValueList as the protocol value and RF section content as the service
            // value.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentRFG50();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            // Get extra params from config
            ProtocolModBus.ServiceModBusCfg svc = Cfg as ProtocolModBus.ServiceModBusCfg;

            ushort[] rawVal = new ushort[1];

            ushort[] rawValues;

            ProtocolModBus.ProtocolModBus protocolMB = Protocol as ProtocolModBus.ProtocolModBus;
            // FreeScanResult is cleared on every read, before the register read, so it is also
            // empty after a failed read.
            CSectionContentRFG50 rfServices = m_serviceValue as CSectionContentRFG50;
            //Reset Free Scan Result
            rfServices.FreeScanResult = new List<CRFScanFreeResult>();
            // Needs m_Length to be at least 3 for the three fields parsed below.
            rawValues = protocolMB.ReadOperation(m_Address, m_Length);
            if (rawValues != null)
            {
                rfServices.ChannelSelected = rawValues[0];
                rfServices.SubNetwork = rawValues[1];
                rfServices.Mode = GetModeValue(rawValues[2]);
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrCode.ERR_CMD_BAD_PARAM, "Unable to read the data");
            }
            
            return res;
        }

        /// <summary>
        /// Only 1 maps to Exclusive. 0 and any other value, for example 7, map to Virtual.
        /// </summary>
        private RFMode GetModeValue(ushort rfMode)
        {
            RFMode modeValue = RFMode.Virtual;
            switch(rfMode)
            {
                case 0:
                default:
                    modeValue = RFMode.Virtual;
                    break;
                case 1:
                    modeValue = RFMode.Exclusive;
                    break;
            }
            return modeValue;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg svc = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentRFG50 rfServices = value as CSectionContentRFG50;
            // Only CSectionContentRFG50 values are accepted. An unlock or write failure returns
            // the protocol's result unchanged, with no conversion to ERR_CMD_FAILED.
            if (rfServices != null)
            {
                res = UnlockRegister(s_dev_name, service, value, protocol);
                if (res != null && res.Success)
                {
                    ushort[] rawVals = new ushort[3];
                    rawVals[0] = (ushort) rfServices.ChannelSelected;
                    rawVals[1] = (ushort) rfServices.SubNetwork;
                    rawVals[2] = GetSuitableRFModeValueforEnum(rfServices.Mode);
                    res = protocolMB.Write(s_dev_name, svc, m_Address, rawVals);
                    if (res != null && res.Success)
                    {
                        res = SaveRegister(s_dev_name, svc, value, protocol);
                    }
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
            }
            return res;
        }

        /// <summary>
        /// Inverse of GetModeValue. Virtual gives 0, Exclusive gives 1, and any other enum member
        /// falls through to 0.
        /// </summary>
        private ushort GetSuitableRFModeValueforEnum(RFMode rFMode)
        {
            ushort modeValue = 0;
            switch (rFMode)
            {
                case RFMode.Virtual:
                    modeValue = 0;
                    break;
                case RFMode.Exclusive:
                    modeValue = 1;
                    break;
            }
            return modeValue;
        }
    }
}
