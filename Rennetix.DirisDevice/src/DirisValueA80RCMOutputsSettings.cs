/*
 * Reads and writes the settings of one or two RCM outputs on an A80 device, each stored as a
 * type/state register pair. The first pair sits at the base class's m_Address. The second pair
 * sits at Address1/Length1, parsed from the same XML node here, and is used only when
 * GetRCMModuleType reports 0x68. Reading rebuilds the Outputs list of the shared m_serviceValue on
 * every call. Writing sends Outputs[0], then Outputs[1] only after the first write succeeds, and
 * no availability check gates the first pair on either path.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device Class
    /// </summary>
    public class DirisValueA80RCMOutputsSettings : DirisValueA80Configuration
    {
        /// <summary> attribute name in xml file </summary>
        protected const string XML_ATTR_ADDRESSOUT2 = "Address1";
        /// <summary> attribute name in xml file </summary>
        protected const string XML_ATTR_LENGTHOUT2 = "Length1";

        /// <summary> Modbus value : address </summary>
        protected UInt16 m_Address1;
        /// <summary> Modbus value : length </summary>
        protected UInt16 m_Length1;

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueA80RCMOutputsSettings(XElement xml_node_param1) : base(xml_node_param1)
        {
            m_protoValue = new ModBusValueList();
            // The list container is created once here, and its Outputs list is replaced on each
            // read.
            m_serviceValue = new CSectionContentRCMOutputsA80();
            // A null node, a missing attribute or unparsable text all leave m_Address1 and
            // m_Length1 at 0, because fields default to 0 and TryParse assigns 0 when it fails.
            if (xml_node_param1 != null)
            {
                XAttribute attr_a = xml_node_param1.Attribute(XML_ATTR_ADDRESSOUT2);
                if (attr_a != null)
                {
                    // Parsing uses default integer styles, so decimal text such as "300" is
                    // accepted but a form such as "0x12C" is not.
                    if (!UInt16.TryParse(attr_a.Value, out m_Address1)) { /*Problem*/ }
                }
                else { /*Problem*/ }

                attr_a = xml_node_param1.Attribute(XML_ATTR_LENGTHOUT2);
                if (attr_a != null)
                {
                    if (!UInt16.TryParse(attr_a.Value, out m_Length1)) { /*Problem*/ }
                }
                else { /*Problem*/ }
            }
            else { /*Problem*/ }
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            /*Can't work with cache*/
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentRCMOutputsA80 rcmSettings = m_serviceValue as CSectionContentRCMOutputsA80;
            // The list is replaced before any read, so after a failed first read the shared value
            // holds an empty Outputs list rather than the earlier outputs.
            rcmSettings.Outputs = new List<CSectionContentRCMOutputA80>();

            CSectionContentRCMOutputA80 itm = null;
            // Registers 0 and 1 of this read are decoded, so m_Length must be at least 2.
            UInt16[] tb = protoModBus.ReadOperation(m_Address, m_Length);

            if (tb != null)
            {
                itm = new CSectionContentRCMOutputA80();
                itm.OutputType = (RCMOutputType)tb[0];
                itm.OutputState = (OutputType)tb[1];
                rcmSettings.Outputs.Add(itm);

                // The module type is queried only after the first pair was read, and only type
                // 0x68 adds a second output, so any other type yields a one-item list.
                if (GetRCMModuleType(Cfg, Protocol) == 0x68)
                {
                    // A failed second read is reported as a read error.
                    tb = protoModBus.ReadOperation(m_Address1, m_Length1);
                    // On this early return, Outputs already holds the first output decoded above.
                    if (tb == null)
                        return new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                            String.Format("Unable to read the data"));
                    itm = new CSectionContentRCMOutputA80();
                    itm.OutputType = (RCMOutputType)tb[0];
                    itm.OutputState = (OutputType)tb[1];
                    rcmSettings.Outputs.Add(itm);
                }

                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // read error
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                    String.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
               ICmdResult cmdResult = null;

            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
               CSectionContentRCMOutputsA80 rcmSettings = value as CSectionContentRCMOutputsA80;
            // At least one output is required; an empty list or a value of another type returns
            // INCOMPLETE_REQUEST and nothing is written.
            if (rcmSettings != null && rcmSettings.Outputs.Count > 0)
            {
                UInt16[] dataToWrite = new UInt16[2];
                dataToWrite[0] = (UInt16)rcmSettings.Outputs[0].OutputType;
                dataToWrite[1] = (UInt16)rcmSettings.Outputs[0].OutputState;
                // Outputs[0] always goes to the pair at m_Address.
                cmdResult = protoModBus.Write(s_dev_name, mbService, m_Address, dataToWrite);

                // The second write runs only if the first one succeeded, so a failure of the first
                // write is the result returned.
                if (cmdResult != null && cmdResult.Success && GetRCMModuleType(Cfg, protocol) == 0x68 && rcmSettings.Outputs.Count > 1)
                {
                    // The buffer is refilled for Outputs[1] and sent to m_Address1. This happens
                    // only for module type 0x68 with two or more outputs, and entries past index 1
                    // are never written.
                    dataToWrite[0] = (UInt16)rcmSettings.Outputs[1].OutputType;
                    dataToWrite[1] = (UInt16)rcmSettings.Outputs[1].OutputState;
                    cmdResult = protoModBus.Write(s_dev_name, mbService, m_Address1, dataToWrite);
                }
            }
            else
            {
                // write error
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, (int)eCmdResult.INCOMPLETE_REQUEST);
            }

            // The result is the second write's result when that write ran, otherwise the first
            // write's result.
            return cmdResult;
        }
    }
}
