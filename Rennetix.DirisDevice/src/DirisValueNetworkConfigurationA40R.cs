/*
 * Maps the Diris A40R network configuration to and from a block of ten Modbus registers at
 * m_Address. Registers 0–7 each carry one setting. Registers 8–9 together carry the voltage
 * transformer primary as a two-word value. ReadServiceForced decodes the block into the section
 * object held in m_serviceValue. WriteServiceForced encodes a supplied section in the same order.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;

using Rennetix.Services;

using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationA40R : DirisValueDirisMeterA40v3Configuration
    {
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        protected UInt16 m_HMeter_Length;
        protected UInt16 m_HMeter_Address;

        public DirisValueNetworkConfigurationA40R(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA40R();

            // Each attribute is optional. A missing attribute leaves its field at 0, and a value
            // that does not parse as a ushort also gives 0.
            if (xml_node_param != null)
            {
                XAttribute temp_attribute = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);

                if (temp_attribute != null)
                {
                    ushort.TryParse(temp_attribute.Value, out this.m_HMeter_Address);
                }

                temp_attribute = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);

                if (temp_attribute != null)
                {
                    ushort.TryParse(temp_attribute.Value, out this.m_HMeter_Length);
                }
            }
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do.
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult rslt = null;
            ushort[] arr_read;
            ProtocolModBus.ProtocolModBus mod_bus = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA40R network_loc = this.m_serviceValue as CSectionContentNetworkA40R;

            // The decoding below indexes registers 0–9, so m_Length must be at least 10.
            arr_read = mod_bus.ReadOperation(m_Address, m_Length);

            if (arr_read != null)
            {
                // The byte cast keeps only the low eight bits before converting to the enum, so a
                // raw 0x0102 becomes 2.
                network_loc.DeviceNetwork = (NetworkType)(byte)arr_read[0];
                network_loc.CTSecondary = (CTSecondary)(byte)arr_read[1];
                network_loc.CTPrimary = CommonConfigEnum.GetRetrofitCTPrimaryFromValue(arr_read[2]);
                network_loc.NeutralCTPresent = (VTPresent)(byte)arr_read[3];
                network_loc.NeutralCTSecondary = (CTSecondary)(byte)arr_read[4];
                // Taken as the raw register value with no conversion table, unlike the phase CT
                // primary.
                network_loc.NeutralCTPrimary = (int)arr_read[5];
                network_loc.VoltageTransformerPresent = (VTPresent)(byte)arr_read[6];
                network_loc.VoltageTransformerSecondary = (VTSecondary)(byte)arr_read[7];
                // Registers 8 and 9 are combined into one value, which the int cast then
                // truncates.
                network_loc.VoltageTransformerPrimary = (int)(new TwoWordsModBusValue(arr_read[8], arr_read[9]).DoubleValue);
                rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.RES_KO_COMMUNICATION_PROBLEM, string.Format("Unable to read the data"));
            }

            return rslt;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult rslt = null;
            ushort[] arr_to_write = null;
            ushort[] voltageTransformerPrimaryWords = null;
            ProtocolModBus.ProtocolModBus mod_bus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mod_bus_cfg = service as ServiceModBusCfg;
            CSectionContentNetworkA40R networkContent = value as CSectionContentNetworkA40R;

            // Anything other than an A40R network section is rejected without writing to the
            // device.
            if (networkContent != null)
            {
                arr_to_write = new ushort[10];
                arr_to_write[0] = (ushort)networkContent.DeviceNetwork;
                arr_to_write[1] = (ushort)networkContent.CTSecondary;
                arr_to_write[2] = CommonConfigEnum.GetValueFromRetrofitCTPrimary(networkContent.CTPrimary);
                arr_to_write[3] = (ushort)networkContent.NeutralCTPresent;
                arr_to_write[4] = (ushort)networkContent.NeutralCTSecondary;
                // The cast keeps only the low 16 bits, so values above 65535 wrap.
                arr_to_write[5] = (ushort)networkContent.NeutralCTPrimary;
                arr_to_write[6] = (ushort)networkContent.VoltageTransformerPresent;
                arr_to_write[7] = (ushort)networkContent.VoltageTransformerSecondary;
                // The two words must come out in the same order that ReadServiceForced expects
                // when it recombines registers 8 and 9.
                voltageTransformerPrimaryWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(networkContent.VoltageTransformerPrimary);
                arr_to_write[8] = voltageTransformerPrimaryWords[0];
                arr_to_write[9] = voltageTransformerPrimaryWords[1];
                // All ten registers are written in one call, so every setting is sent even if only
                // one has changed.
                rslt = mod_bus.Write(s_dev_name, service_mod_bus_cfg, this.m_Address, arr_to_write);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, service.ServiceName, CmdResult.RES_KO_INVALID_PROTOCOL);
            }

            return rslt;
        }
    }
}
