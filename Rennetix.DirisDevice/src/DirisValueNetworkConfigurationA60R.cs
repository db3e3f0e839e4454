/*
 * Reads and writes the network wiring settings of the meter across three Modbus register blocks.
 * The main block at m_Address holds ten registers of transformer and network settings. Two further
 * blocks, nominal voltage and hours meter, get their addresses and lengths from optional XML
 * attributes read in the constructor. Reading decodes all three blocks into the shared section,
 * but only the main read decides success. Writing sends the three blocks in order and stops at the
 * first failure.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationA60R : DirisValueDirisMeterA60Configuration
    {
        /// <summary>
        /// These attribute names locate the two extra register blocks outside the main m_Address
        /// block.
        /// </summary>
        protected const string XML_ATTR_VNOMINAL_ADDRESS = "AddressVNominal";
        protected const string XML_ATTR_VNOMINAL_LENGTH = "LengthVNominal";
        protected const string XML_ATTR_HOURMETER_ADDRESS = "AddressHoursMeter";
        protected const string XML_ATTR_HOURMETER_LENGTH = "LengthHoursMeter";
        protected ushort m_VNominal_Address;
        protected ushort m_VNominal_Length;
        protected ushort m_HMeter_Length;
        protected ushort m_HMeter_Address;

        public DirisValueNetworkConfigurationA60R(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA60R();

            // If an attribute is missing, its field stays 0. An unparsable value also yields 0,
            // because TryParse writes 0 on failure.
            if (xml_node_param != null)
            {
                XAttribute att = xml_node_param.Attribute(XML_ATTR_VNOMINAL_ADDRESS);
                if (att != null)
                {
                    ushort.TryParse(att.Value, out m_VNominal_Address);
                }
                att = xml_node_param.Attribute(XML_ATTR_VNOMINAL_LENGTH);
                if (att != null)
                {
                    ushort.TryParse(att.Value, out m_VNominal_Length);
                }
                att = xml_node_param.Attribute(XML_ATTR_HOURMETER_ADDRESS);
                if (att != null)
                {
                    ushort.TryParse(att.Value, out m_HMeter_Address);
                }
                att = xml_node_param.Attribute(XML_ATTR_HOURMETER_LENGTH);
                if (att != null)
                {
                    ushort.TryParse(att.Value, out m_HMeter_Length);
                }
            }
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] readValues;

            ProtocolModBus.ProtocolModBus modbus_prot
                = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentNetworkA60R networkConfig
                        = m_serviceValue as CSectionContentNetworkA60R;

            // The main block: registers 0-7 hold single settings, and registers 8-9 hold the
            // voltage transformer primary.
            readValues = modbus_prot.ReadOperation(
                this.m_Address, this.m_Length, null);

            if (readValues != null)
            {

                // The byte cast keeps only the low 8 bits before the enum conversion, so a
                // register of 0x0102 maps to enum value 2.
                networkConfig.DeviceNetwork = (NetworkType)(int)(byte)(readValues)[0];
                networkConfig.CTSecondary = (CTSecondary)(int)(byte)(readValues)[1];
                networkConfig.CTPrimary = CommonConfigEnum.GetRetrofitCTPrimaryFromValue((readValues)[2]);
                networkConfig.NeutralCTPresent = (VTPresent)(int)(byte)(readValues)[3];
                networkConfig.NeutralCTSecondary = (CTSecondary)(int)(byte)(readValues)[4];
                networkConfig.NeutralCTPrimary = (int)(readValues)[5];
                networkConfig.VoltageTransformerPresent = (VTPresent)(int)(byte)(readValues)[6];
                networkConfig.VoltageTransformerSecondary = (VTSecondary)(int)(byte)(readValues)[7];
                // Registers 8 and 9 are combined into one value and then truncated to int.
                networkConfig.VoltageTransformerPrimary
                    = (int)(new ProtocolModBus.TwoWordsModBusValue((readValues)[8], (readValues)[9]).DoubleValue);

                // If this read or the hours meter read fails, the related fields keep their
                // earlier values, and the result is still OK because only the main read decides
                // it.
                readValues = modbus_prot.ReadOperation(
                   m_VNominal_Address, m_VNominal_Length, null);
                if (readValues != null)
                    networkConfig.NominalVoltage = (int)((readValues)[0]);

                readValues = modbus_prot.ReadOperation(
                 m_HMeter_Address, m_HMeter_Length, null);
                if (readValues != null)
                {
                    // Register 0 of this block selects the allocation, and register 1 holds the
                    // trigger threshold.
                    networkConfig.HoursMeterAllocation
                        = CommonConfigEnum.GetSuitableHourAllocationForValue((readValues)[0]);
                    networkConfig.HourMeterTriggerThreshold
                        = (int)(new ProtocolModBus.OneWordModBusValue((readValues)[1]).IntValue);
                }


                result = new CmdResultOK(
                           s_dev_name,
                           this.Cfg.ServiceName,
                           this.ServiceValue
                       );
            }
            else
            {
                result = new CmdResult(
                     s_dev_name,
                     this.Cfg.ServiceName,
                     (int)ErrorCodes.CommunicationError,
                     String.Format("Unable to read the data")
                 );
            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] writeValues;
            ushort[] votlValues;
            ProtocolModBus.ProtocolModBus modbus_prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg writeService = service as ServiceModBusCfg;

            CSectionContentNetworkA60R networkConfig
                        = value as CSectionContentNetworkA60R;

            if (networkConfig != null)
            {
                // Ten registers in the same layout that ReadServiceForced decodes from the main
                // block.
                writeValues = new ushort[10];
                writeValues[0] = (ushort)networkConfig.DeviceNetwork;
                writeValues[1] = (ushort)networkConfig.CTSecondary;
                writeValues[2] = CommonConfigEnum.GetValueFromRetrofitCTPrimary(networkConfig.CTPrimary);
                writeValues[3] = (ushort)networkConfig.NeutralCTPresent;
                writeValues[4] = (ushort)networkConfig.NeutralCTSecondary;
                writeValues[5] = (ushort)networkConfig.NeutralCTPrimary;
                writeValues[6] = (ushort)networkConfig.VoltageTransformerPresent;
                writeValues[7] = (ushort)(networkConfig.VoltageTransformerSecondary);
                // The primary is split into two words, which is the reverse of the two-word
                // combination used when reading.
                votlValues = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(networkConfig.VoltageTransformerPrimary);
                writeValues[8] = votlValues[0];
                writeValues[9] = votlValues[1];
                result = modbus_prot.Write(s_dev_name, writeService, m_Address, writeValues);
                // Each later write runs only if the previous one succeeded. The returned result is
                // that of the last write attempted, so a failed first write skips the voltage and
                // hours meter blocks.
                if (result != null && result.Success)
                {
                    writeValues = new ushort[1];
                    writeValues[0] = (ushort)(networkConfig.NominalVoltage);
                    result = modbus_prot.Write(s_dev_name, writeService, m_VNominal_Address, writeValues);
                }

                if (result != null && result.Success)
                {
                    writeValues = new ushort[2];
                    writeValues[0] = CommonConfigEnum.GetSuitableHourAllocationValueforEnum(networkConfig.HoursMeterAllocation);
                    // The threshold is written as a single register, matching the one-word read.
                    writeValues[1] = (ushort)(networkConfig.HourMeterTriggerThreshold);
                    result = modbus_prot.Write(s_dev_name, writeService, m_HMeter_Address, writeValues);
                }
            }
            else
            {
                // Returned when value is not a CSectionContentNetworkA60R.
                result = new CmdResult(
                            s_dev_name,
                            service.ServiceName,
                            (int)ErrorCodes.BadConfiguration);
            }
            return result;
        }
    }
}
