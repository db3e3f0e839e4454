/*
 * Reads and writes the configuration of one ECI output as Modbus registers at m_Address: five
 * words of name, then source, type and delay. ReadServiceForced decodes m_Length registers into
 * the shared CSectionContentOutputECI. WriteServiceForced unlocks the registers, writes the eight
 * words in one operation and saves only if that write succeeded.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueECIOutputConfiguration : DirisValueECIConfiguration
    {
        /// <summary>
        /// Prepares a single Modbus value and the output container that every read fills and
        /// returns.
        /// </summary>
        public DirisValueECIOutputConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            m_serviceValue = new Rennetix.Services.CSectionContentOutputECI();
        }
        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache param.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// We read protocol value and convert it in service value
        /// we can do a read : we try to read with cache and genuine access
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev_name.</param>
        /// <param name="param">read parameters</param>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult readResult;
            ProtocolModBus.ProtocolModBus protocolModBus = (ProtocolModBus.ProtocolModBus)Protocol;
            var outputConf = m_serviceValue as CSectionContentOutputECI;
            // One read of m_Length registers; the decoding below indexes up to word 7, so the
            // configured length must be at least 8.
            UInt16[] valueAsRegisters = protocolModBus.ReadOperation(m_Address, m_Length);

            if (valueAsRegisters != null)
            {
                //NAMES
                UInt16[] names = valueAsRegisters.Take(5).ToArray();

                // Words 0 to 4 become the name through the same five-word helper the inputs use.
                outputConf.Name = DirisValueCommonUtilityFunctions.GetStringFromFiveWordsValue(names);

                outputConf.Source = (OutputSource)valueAsRegisters[5];
                outputConf.Type = (OutputType)valueAsRegisters[6];
                // Word 7 is the delay, converted through OneWordModBusValue to an int.
                outputConf.Delay = (int)new OneWordModBusValue(valueAsRegisters[7]).IntValue;

                // The result carries ServiceValue, the same object updated in place on each
                // successful read; a failed read leaves it unchanged.
                readResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                readResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.ERROR_KO, String.Format("Unable to read the data"));

            return readResult;
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the s_dev.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;
            CSectionContentOutputECI outputConfiguration = value as CSectionContentOutputECI;

            if (outputConfiguration != null)
            {
                // Nothing is written when unlocking fails; its result is returned as is.
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    UInt16[] values;
                    // Eight-word buffer mirroring the read layout: name at 0 to 4, source at 5,
                    // type at 6, delay at 7.
                    UInt16[] name = new UInt16[8];

                    values = DirisValueCommonUtilityFunctions.GetFiveWordsValueFromString(outputConfiguration.Name);

                    for (int i = 0; i < 5; i++)
                    {
                        name[i] = values[i];
                    }

                    name[5] = (UInt16)outputConfiguration.Source;
                    name[6] = (UInt16)outputConfiguration.Type;
                    name[7] = (UInt16)outputConfiguration.Delay;

                    // All eight words go in one write at m_Address; SaveRegister runs only after
                    // it succeeds.
                    cmdResult = protocolModBus.Write(s_dev_name, serviceCfg, m_Address, name);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = SaveRegister(s_dev_name, serviceCfg, value, protocol);
                    }
                }
            }
            else
            {
                // A value of any other type yields a format error without contacting the device.
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, (int)ErrorCode.ERROR_FORMAT);
            }

            return cmdResult;
        }
    }
}
