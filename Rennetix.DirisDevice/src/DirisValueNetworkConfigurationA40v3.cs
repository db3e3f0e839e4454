/*
 * Reads and writes the network configuration of a meter over ModBus as one block of ten registers.
 * The block holds network type, phase CT settings, neutral CT settings and voltage transformer
 * settings, with the transformer primary spread over two words. The constructor also parses an
 * hour meter address and length from XML attributes into protected fields. ReadServiceForced fills
 * the held CSectionContentNetworkA40v3 object in place, and WriteServiceForced builds the same ten
 * words in matching positions.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for handling the network configuration service
    /// </summary>
    public class DirisValueNetworkConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        // XML custom node declaration
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        /// <summary>
        /// A missing attribute leaves its field at 0, and invalid text makes TryParse store 0 as
        /// well.
        /// </summary>
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";

        /// <summary>
        /// Register Length for Hours Meter configuration
        /// </summary>
        protected UInt16 m_HMeter_Length;

        /// <summary>
        /// Start Address for Hours Meter configuration
        /// </summary>
        protected UInt16 m_HMeter_Address;

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueNetworkConfigurationA40v3(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA40v3();

            if (null != xml_node_param)
            {
                // get Hours Meter Address
                XAttribute att = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);
                if (null != att)
                {
                    if (!UInt16.TryParse(att.Value, out m_HMeter_Address))
                    {
                    }
                }

                // get Hour Meter Length
                att = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);
                if (null != att)
                {
                    if (!UInt16.TryParse(att.Value, out m_HMeter_Length))
                    {
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Updates service value for A40 v3 Diris meter
        /// </summary>
        /// <param name="cacheParam">cache param</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Method for reading value service
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="param">Service config</param>
        /// <returns>ICmdResult</returns>

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA40v3 servValue = m_serviceValue as CSectionContentNetworkA40v3;
            // Words 0 to 9 are read below, so the configured length must be at least ten.
            ushort[] intValues = proto.ReadOperation(m_Address, m_Length);


            if (null != intValues)
            {
                // Each enum code is cast through byte first, so only the low 8 bits of the
                // register count, e.g. 0x0102 becomes 2.
                servValue.DeviceNetwork = (NetworkType)(byte)intValues[0];
                servValue.CTSecondary = (CTSecondary)(byte)intValues[1];

                // CT primary values are taken as the full 16-bit register, without the byte cast.
                servValue.CTPrimary = intValues[2];

                servValue.NeutralCTPresent = (VTPresent)(byte)intValues[3];
                servValue.NeutralCTSecondary = (CTSecondary)(byte)intValues[4];
                servValue.NeutralCTPrimary = intValues[5];

                servValue.VoltageTransformerPresent = (VTPresent)(byte)intValues[6];
                servValue.VoltageTransformerSecondary = (VTSecondary)(byte)intValues[7];
                // Words 8 and 9 form one two-word value whose double result is truncated to int;
                // in this layout the secondary sits before the primary, unlike the A40v2 layout.
                servValue.VoltageTransformerPrimary = (int)new TwoWordsModBusValue(intValues[8], intValues[9]).DoubleValue;

                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // On a failed read, code -4 is returned and the service value is left unchanged.
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        /// <summary>
        /// Method for writing value service
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="service">ServiceModBusCfg</param>
        /// <param name="value">CValue</param>
        /// <param name="protocol">Protocol</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            ushort[] intValues;

            CSectionContentNetworkA40v3 servValue = value as CSectionContentNetworkA40v3;
            if (null != servValue)
            {

                // Indices match the read: 0 to 2 are phase CT, 3 to 5 are neutral CT, 6 and 7 are
                // voltage transformer presence and secondary, and 8 and 9 are the split primary.
                intValues = new ushort[10];

                intValues[0] = (ushort)servValue.DeviceNetwork;
                intValues[1] = (ushort)servValue.CTSecondary;
                intValues[2] = (ushort)servValue.CTPrimary;
                
                intValues[3] = (ushort)servValue.NeutralCTPresent;
                intValues[4] = (ushort)servValue.NeutralCTSecondary;
                // Both CT primaries are cast to ushort, keeping only their low 16 bits; the enum
                // fields are written whole, while the read keeps only their low byte.
                intValues[5] = (ushort)servValue.NeutralCTPrimary;

                intValues[6] = (ushort)servValue.VoltageTransformerPresent;
                intValues[7] = (ushort)servValue.VoltageTransformerSecondary;
                // The shared helper splits the primary into two words placed at 8 and 9, the
                // positions the read combines.
                ushort[] temp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(servValue.VoltageTransformerPrimary);
                intValues[8] = temp[0];
                intValues[9] = temp[1];

                result = proto.Write(s_dev_name, s_cfg, m_Address, intValues);
            }
            else
            {
                // Code -2 is returned when the value is not a CSectionContentNetworkA40v3, and
                // nothing is written.
                result = new CmdResult(s_dev_name, s_cfg.ServiceName, -2);
            }

            return result;
        }
    }
}
