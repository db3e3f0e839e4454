/*
 * Reads and writes the tariff in progress over Modbus. The constructor takes four register
 * locations from XML attributes: one block for the tariff count and one for the current tariff
 * index. A read fetches both blocks, stores the first word of each in the tariff content object
 * and reports it. A write sends only the current tariff number to the index register.
 * ReteriveValue is the hook subclasses override to transform the raw index.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueTariffInProgress : DeviceValue
    {
        public const string XML_ATTR_COUNT_ADDRESS = "TariffCount";
        public const string XML_ATTR_COUNT_LEN = "LenTariffCount";
        public const string XML_ATTR_INDEX_ADDRESS = "TariffInProgress";
        public const string XML_ATTR_INDEX_LEN = "LenTariffInProgress";

        /// <summary>
        /// Each of these stays 0 when its attribute is missing or does not parse as a 16-bit
        /// unsigned number, since TryParse outputs 0 on failure.
        /// </summary>
        protected UInt16 m_TariffCount_Address;
        protected UInt16 m_TariffCount_Len;
        protected UInt16 m_TariffIndex_Address;
        protected UInt16 m_TariffIndex_Len;

        public DirisValueTariffInProgress(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_COUNT_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_TariffCount_Address)) { }
                }
                else { }
                attr = xml_node_param.Attribute(XML_ATTR_COUNT_LEN);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_TariffCount_Len)) { }
                }
                else { }
                attr = xml_node_param.Attribute(XML_ATTR_INDEX_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_TariffIndex_Address)) { }
                }
                else { }
                attr = xml_node_param.Attribute(XML_ATTR_INDEX_LEN);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_TariffIndex_Len)) { }
                }
                else { }
            }
            else
            {
            }
            // Created after parsing, whatever the XML held, so a read always has a content object
            // to fill.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CTariffInProgress();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult cmdResult;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CTariffInProgress serviceValue = m_serviceValue as CTariffInProgress;

            UInt16[] regVal_Count;
            UInt16[] regVal_Tariff;

            // Both reads are issued before either result is checked, so the index is read even
            // when the count read failed. The result is OK only if both reads succeed.
            regVal_Count = protocolModBus.ReadOperation(m_TariffCount_Address, m_TariffCount_Len);
            regVal_Tariff = protocolModBus.ReadOperation(m_TariffIndex_Address, m_TariffIndex_Len);

            if (regVal_Count != null && regVal_Tariff != null)
            {
                serviceValue.TariffCount = (int)regVal_Count[0];
                // Only the first word of each block is used, whatever length the XML gave.
                serviceValue.CurrentTariffNumber = this.ReteriveValue(regVal_Tariff[0]);
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // Code -4 signals that at least one of the two reads failed.
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data") );
            }
            return cmdResult;
        }

        /// <summary>
        /// Returns the raw register value unchanged, so 2 stays 2.
        /// </summary>
        protected virtual int ReteriveValue(ushort currentTariffValue)
        {
            return currentTariffValue;
        }
        
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] regVal = new UInt16[1];
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;
            CTariffInProgress serviceValue = value as CTariffInProgress;

            if (serviceValue != null)
            {
                // The cast keeps only the low 16 bits, so 65537 would be sent as 1.
                regVal[0] = (UInt16)serviceValue.CurrentTariffNumber;
                cmdResult = protoModBus.Write(s_dev_name, service as ServiceModBusCfg, m_TariffIndex_Address, regVal);
            }
            // A successful write is wrapped again as an OK result that carries the written value.
            // When value is not a CTariffInProgress, nothing is written and null is returned.
            if (cmdResult != null && cmdResult.Success) cmdResult = new CmdResultOK(s_dev_name, service.ServiceName, value);
            return cmdResult;
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {}

    }
}
