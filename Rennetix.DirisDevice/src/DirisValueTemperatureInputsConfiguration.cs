/*
 * Reads and writes the names of the inputs on a temperature option module over Modbus. Both
 * directions first call CheckTheAvailablityOfThisService. It needs a connected temperature module
 * and a JBus version at or above the inherited m_Name32ByteJBusVersion, which must not be 0. A
 * read builds one CfgTemperatureInput for each input number 1 to 4, taking names from
 * Get32ByteNames. A write runs unlock, name write and save once for each client input. Names live
 * at m_AddressTemperatureName32Byte, one m_Length32Byte slot for each sequence number.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueTemperatureInputsConfiguration : DirisValueLogicalIOConfigurationB30
    {
        /// <summary>
        /// The Temperature Name 32 byte address in xml
        /// </summary>
        private const string XML_ATTR_TEMPERATURE_NAME_ADDRESS = "AddressTemperatureName32Byte";

        /// <summary>
        /// The Temperature name 32 byte address
        /// </summary>
        private UInt16 m_AddressTemperatureName32Byte;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueTemperatureInputsConfiguration" /> class.
        /// </summary>
        /// <param name="xml_node_param">The xml_node_param.</param>
        public DirisValueTemperatureInputsConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The name base address comes from XML. If the node or attribute is missing, or the
            // text does not parse, it stays 0.
            if (xml_node_param != null)
            {
                XAttribute avgXmlAttrbute = xml_node_param.Attribute(XML_ATTR_TEMPERATURE_NAME_ADDRESS);
                if (avgXmlAttrbute != null)
                {
                    if (!UInt16.TryParse(avgXmlAttrbute.Value, out m_AddressTemperatureName32Byte))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }

            // Set after the address is parsed. ReadServiceForced and WriteServiceForced expect
            // m_serviceValue to be a CSectionContentIOB30.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentIOB30();
        }

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cacheparam.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>the command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            ushort[] protoValueLocal;

            int index = 0;

            bool isReadFailed = false;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            var generalConfigSection = m_serviceValue as CSectionContentIOB30;

            IList<string> name32BytesList = new List<string>();
            Double ratio;

            List<int> inputNumberToRead;
            // Always yields input numbers 1 to 4.
            UpdateTemeratureNumberList(out inputNumberToRead);

            // If the module is missing or the version is too low, no register is read and Inputs
            // keeps its previous content.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // A new list replaces the previous inputs on every available read.
                generalConfigSection.Inputs = new List<CfgInputOutputBase>();

                // index1 is the input number (1–4), and index is its 0-based position, which picks
                // the matching entry in the name list.
                foreach (var index1 in inputNumberToRead)
                {
                    // Every pass reads the same range at the base address. Only whether it returns
                    // null decides whether the loop goes on, while the name text comes from
                    // Get32ByteNames below.
                    protoValueLocal = protocolModBus.ReadOperation(m_AddressTemperatureName32Byte, m_Length32Byte, null);

                    if (protoValueLocal != null)
                    {
                        var temperature = new CfgTemperatureInput();
                        temperature.ModuleType = OptionModuleType.TEMPERATURE_INPUT_MODULE;
                        temperature.OptionModuleNumber = 0;
                        temperature.Index = index1;
                        temperature.SequenceNumber = index1;
                        // Fetches names for all the listed inputs in each pass. The entry at
                        // position index is then used for this input.
                        name32BytesList = Get32ByteNames(m_AddressTemperatureName32Byte, m_Length32Byte, inputNumberToRead, out ratio);

                        // Names are set only when the list covers every input. With four inputs
                        // and three names returned, every Name stays at its default.
                        if (name32BytesList.Count >= inputNumberToRead.Count)
                        {
                            // Position 0 belongs to input 1, position 1 to input 2, and so on.
                            temperature.Name = name32BytesList[index];
                        }

                        generalConfigSection.Inputs.Add(temperature);
                    }
                    else
                    {
                        // The first failed read ends the loop. Inputs added before it stay in the
                        // list, but the result is a protocol error.
                        isReadFailed = true;
                        break;
                    }

                    index++;
                }

                if (!isReadFailed)
                {
                    cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR, string.Format("Unable to read the data"));
                }
            }
            else
            {
                // Returned when CheckTheAvailablityOfThisService is false. That covers a missing
                // module, a JBus version that is too low, and a version threshold of 0.
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR, string.Format("Error: Temperature module is not present"));
            }
            return cmdResult;
        }

        /// <summary>
        /// Update Temerature Number List values
        /// </summary>
        /// <param name="inputToRead">input number to read</param>
        private void UpdateTemeratureNumberList(out List<int> inputToRead)
        {
            // A fresh list of four input numbers, in ascending order.
            inputToRead = new List<int>();

            inputToRead.Add(1);
            inputToRead.Add(2);
            inputToRead.Add(3);
            inputToRead.Add(4);
        }

        /// <summary>
        /// Check the availablity of this service
        /// </summary>
        /// <param name="serviceCfg">Service cfg</param>
        /// <param name="protocol">Protocol</param>
        /// <returns>True if available else False</returns>
        public override Boolean CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            Boolean isTemperatureModulePressent = false;
            OptionModuleType[] moduleArray;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            // The module list is read through the protocol parameter, while the version is read
            // through the Cfg and Protocol properties.
            moduleArray = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, protocolModBus);
            Double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

            // A null module list means not available, whatever the version.
            if (moduleArray != null)
            {
                // Both conditions must hold. With a threshold of 20, version 19 returns false even
                // when the module is connected, and a threshold of 0 always returns false.
                if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
                {
                    // Any slot holding a temperature module is enough, whatever its position.
                    isTemperatureModulePressent = moduleArray.Any(p => p == OptionModuleType.TEMPERATURE_INPUT_MODULE);
                }
            }
            return isTemperatureModulePressent;
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>the command result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg configModBus = service as ServiceModBusCfg;
            CSectionContentIOB30 general = value as CSectionContentIOB30;

            if (general != null)
            {
                // Every element must be a CfgTemperatureInput, because the foreach below casts
                // each one explicitly.
                IList<CfgInputOutputBase> inputListClient = general.Inputs;

                // The module array is read once and used for the per-input slot check.
                OptionModuleType[] moduleArray = ReadOptionModule(protocolModBus);

                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    var jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
                    // The version is read once before the loop and reused for every input.
                    foreach (CfgTemperatureInput cfgTemperature in inputListClient)
                    {
                        // Module number 0 skips the slot check. Any other number is 1-based, so
                        // module 2 looks at moduleArray[1].
                        if (cfgTemperature.OptionModuleNumber == 0 || moduleArray[cfgTemperature.OptionModuleNumber - 1] == OptionModuleType.TEMPERATURE_INPUT_MODULE)
                        {
                            // Every matching input gets its own unlock, name write and save, so
                            // cmdResult ends up holding the last input's result.
                            cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                            if (cmdResult != null && cmdResult.Success)
                            {
                                if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
                                {
                                    // The slot address is base + (SequenceNumber − 1) ×
                                    // m_Length32Byte. Base 2000, length 16 and sequence 3 give
                                    // 2032.
                                    Set32ByteName(cfgTemperature.Name, (UInt16)(m_AddressTemperatureName32Byte + (cfgTemperature.SequenceNumber - 1) * m_Length32Byte), s_dev_name, protocolModBus, configModBus);
                                }
                                cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                            }

                            // Increments SequenceNumber on the caller's object whether or not the
                            // unlock succeeded. Once it goes above m_NumberofInputs, the loop
                            // stops. With 4 inputs, sequence 4 becomes 5 and the loop ends.
                            cfgTemperature.SequenceNumber = cfgTemperature.SequenceNumber + 1;

                            if (cfgTemperature.SequenceNumber > m_NumberofInputs)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Returned when the module is missing or the version is too low. Nothing has
                    // been written.
                    cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                return cmdResult;
            }

            // If no input passes the module check, cmdResult is still null when it is returned.
            return cmdResult;
        }
    }
}
