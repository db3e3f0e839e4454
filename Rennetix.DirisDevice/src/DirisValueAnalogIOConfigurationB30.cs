/*
 * Reads and writes the analog input and output configuration of a Diris A/B30 over Modbus,
 * covering only option-module slots that report EmbeddedTemperatureProbe. ReadServiceForced asks
 * which option modules are connected, derives two sequence numbers per matching slot, reads each
 * input block and then each output block, and fills the CSectionContentIOB30 held in
 * m_serviceValue. WriteServiceForced does the reverse: for each matching item it unlocks, packs
 * the fields into a word array, writes it at the address derived from SequenceNumber, and saves.
 * Names come either from a separate 32-byte name area or from the block's first five words,
 * depending on a version threshold. The two collections built in the constructor convert between
 * an output's ServiceID text and the service id and instance words stored in its block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Ctrl analog input/output IOs configuration Diris A/B30 Service Implementation Class
    /// This class defines the values of the Analog Input and Analog output attributes and the functions necessary to manipulate a Diris A/B30's Ctrl analog input/output IOs configuration Diris A/B30 Service
    /// </summary>
    public class DirisValueAnalogIOConfigurationB30 : DirisValueIOConfigurationB30
    {
        /// <summary>
        /// Option module service list
        /// </summary>
        private List<string> optionModuleServices = null;

        /// <summary>
        /// Option module service Dictionary
        /// </summary>
        private Dictionary<string, OptionModuleServiceItem> optionModuleDictionary = null;

        /// <summary>
        /// Output type in CSA config file
        /// </summary>
        private string OutputTypeStr = "AnalogicalMode_";

        /// <summary>
        ///  Construcor function
        /// </summary>
        /// <param name="xml_node_param">The xml node configuration</param>
        public DirisValueAnalogIOConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            //The set object is created in the constructed function
            m_protoValue = new ModBusValueList();
            // ReadServiceForced casts m_serviceValue back to CSectionContentIOB30, so it must keep
            // this type or the read has nowhere to put its data.
            m_serviceValue = new CSectionContentIOB30();

            // These are the base service names that get a one-based instance suffix appended when
            // an output's ServiceID is rebuilt on read.
            optionModuleServices = new List<string>();
            optionModuleServices.Add("Itemperature");
            optionModuleServices.Add("IAnalogInputAbsVal");

            // Maps each suffixed service name to its base name and zero-based instance, so
            // WriteServiceForced can turn the ServiceID that the read built back into the id and
            // instance words. Example: "IAnalogInputAbsVal3" maps to ("IAnalogInputAbsVal", 2).
            optionModuleDictionary = new Dictionary<string, OptionModuleServiceItem>();

            optionModuleDictionary.Add("Itemperature1", new OptionModuleServiceItem("Itemperature", 0));
            optionModuleDictionary.Add("Itemperature2", new OptionModuleServiceItem("Itemperature", 1));
            optionModuleDictionary.Add("Itemperature3", new OptionModuleServiceItem("Itemperature", 2));
            optionModuleDictionary.Add("Itemperature4", new OptionModuleServiceItem("Itemperature", 3));
            optionModuleDictionary.Add("IAnalogInputAbsVal1", new OptionModuleServiceItem("IAnalogInputAbsVal", 0));
            optionModuleDictionary.Add("IAnalogInputAbsVal2", new OptionModuleServiceItem("IAnalogInputAbsVal", 1));
            optionModuleDictionary.Add("IAnalogInputAbsVal3", new OptionModuleServiceItem("IAnalogInputAbsVal", 2));
            optionModuleDictionary.Add("IAnalogInputAbsVal4", new OptionModuleServiceItem("IAnalogInputAbsVal", 3));
            optionModuleDictionary.Add("IAnalogInputAbsVal5", new OptionModuleServiceItem("IAnalogInputAbsVal", 4));
            optionModuleDictionary.Add("IAnalogInputAbsVal6", new OptionModuleServiceItem("IAnalogInputAbsVal", 5));
            optionModuleDictionary.Add("IAnalogInputAbsVal7", new OptionModuleServiceItem("IAnalogInputAbsVal", 6));
            optionModuleDictionary.Add("IAnalogInputAbsVal8", new OptionModuleServiceItem("IAnalogInputAbsVal", 7));
        }

        /// <summary>
        /// This method saves the value obtained by the command Command class in the interface ICmd to another call, is an abstract class, and the specific device subclasses to achieve
        ///This method does nothing in this class.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Do nothing in this class.
        }

        /// <summary>
        /// This function read the values(Analog Inputs and Analog Outputs) from Diris device configuration file 
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="param">Parameter</param>
        /// <returns>CmdResultOk:Success the command is executed</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        { 
            ICmdResult cmdResult;
            ushort[] modbusData;
            OptionModuleType[] optionModulesType;

            bool successMarker = false;
            ushort[] analogName = null;
            double deviceVersionNumber;

            ProtocolModBus.ProtocolModBus modbus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentIOB30 content = this.m_serviceValue as CSectionContentIOB30;

            IList<string> nameByte32 = new List<string>();

            ushort address = m_Address;
            ushort outputAaddress = m_AddressOutputs;
            // Each array position is one option-module slot, counted from zero. A null array sends
            // the method straight to the error result at the end.
            optionModulesType = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, modbus);

            if (optionModulesType != null)
            {
                List<int> allDicisetNumberInput = new List<int>();
                List<int> allDicisetNumberOutput = new List<int>();

                // Only probe slots contribute. Other module types add no sequence numbers, so
                // their registers are never read here.
                for (int i = 0; i < optionModulesType.Length; i++)
                {
                    if (optionModulesType[i] == OptionModuleType.EmbeddedTemperatureProbe)
                    {
                        // Slot i yields sequence numbers 2i+1 and 2i+2. For example, slot 2 gives
                        // 5 and 6. Outputs use the same numbers as inputs.
                        allDicisetNumberInput.Add((i * 2) + 1);
                        allDicisetNumberInput.Add((i * 2) + 1 + 1);

                        allDicisetNumberOutput.Add((i * 2) + 1);
                        allDicisetNumberOutput.Add((i * 2) + 1 + 1);
                    }
                }

                //Get  all name in 32 byte 
                nameByte32 = Get32ByteNames(m_AddressInputName32Byte, m_Length32Byte, allDicisetNumberInput, out deviceVersionNumber);

                // Inputs is replaced on every successful module query, so entries left from an
                // earlier read never remain.
                content.Inputs = new List<CfgInputOutputBase>();
                // index2 is the position of the current sequence number within
                // allDicisetNumberInput and selects the matching entry of nameByte32.
                int index2 = 0;

                foreach (var i in allDicisetNumberInput)
                {
                    // The block address is the base plus (i - 1) blocks. For i = 5, that is
                    // m_Address + 4 * m_InputOffset. The ushort cast wraps if the sum passes
                    // 65535.
                    address = (ushort)(m_Address + (i - 1) * m_InputOffset);
                    // The fields below use words 0 to 12, so m_Length must cover at least 13
                    // words.
                    modbusData = modbus.ReadOperation(address, m_Length, null);

                    if (modbusData != null)
                    {
                        analogName = new ushort[5];
                        CfgAnalogInput input = new CfgAnalogInput();
                        input.ModuleType = OptionModuleType.EmbeddedTemperatureProbe;
                        // This reverses the 2i+1 / 2i+2 numbering into a one-based module number
                        // and a position within the module. i = 5 (odd) gives module 5/2+1 = 3,
                        // index 1. i = 6 (even) gives module 6/2 = 3, index 2.
                        input.OptionModuleNumber = ((i % 2) == 0) ? i / 2 : (i / 2) + 1;
                        input.Index = ((i % 2) == 0) ? 2 : 1;
                        input.SequenceNumber = i;

                        //// GET Analog input name from 32 byte
                        if ((deviceVersionNumber >= m_Name32ByteJBusVersion) && (m_Name32ByteJBusVersion != 0))
                        {
                            // The 32-byte name is used only when a nonzero threshold is configured
                            // and the version returned by Get32ByteNames is at least that
                            // threshold. Otherwise the name comes from the block itself.
                            input.Name = nameByte32[index2];
                        }
                        else
                        {
                            // Words 0 to 4 of the block hold the short name and are decoded by the
                            // reverse-word string helper.
                            Array.Copy(modbusData, 0, analogName, 0, 5);
                            input.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(analogName);
                        }

                        input.AvailableOutputType = GetAvailableOutputType();
                        // Block layout: word 5 is the type, word 6 the unit, word 7 X1, words 8
                        // and 9 the two-word Y1, word 10 X2, and words 11 and 12 the two-word Y2.
                        // WriteServiceForced packs the same layout.
                        input.AnalogType = GetIOType(modbusData[5]);
                        input.AnalogInputUnit = GetAnalogInputUnit(modbusData[6]);
                        input.XOneValue = (int)modbusData[7];
                        // The two-word value is read as a double and truncated to int by the cast.
                        input.YOneValue = (int)new TwoWordsModBusValue(modbusData[8], modbusData[9]).DoubleValue;
                        input.XTwoValue = (int)modbusData[10];
                        input.YTwoValue = (int)new TwoWordsModBusValue(modbusData[11], modbusData[12]).DoubleValue;
                        content.Inputs.Add(input);
                    }
                    else
                    {
                        // Despite its name, a true successMarker means a read failed. It ends the
                        // input loop, the output section still runs, and the final result becomes
                        // an error.
                        successMarker = true;
                        break;
                    }

                    index2++;
                }

                //----Output Configuration----
                content.Outputs = new List<CfgInputOutputBase>();
                // Reset so output names are again indexed by position within
                // allDicisetNumberOutput.
                index2 = 0;


                // With no outputs configured, Outputs stays an empty list and no output names are
                // fetched.
                if (m_NumberofOutputs > 0)
                {
                    //Get  all name in 32 byte 
                    nameByte32 = Get32ByteNames(m_AddressOutputName32Byte, m_Length32Byte, allDicisetNumberOutput, out deviceVersionNumber);

                    foreach (var i in allDicisetNumberOutput)
                    {
                        // This uses the same formula as inputs, with the output base address and
                        // block size.
                        outputAaddress = (ushort)(m_AddressOutputs + (i - 1) * m_OutputsOffset);
                        modbusData = modbus.ReadOperation(outputAaddress, m_LengthOutputs, null);

                        if (modbusData != null)
                        {
                            // The list of selectable services is rebuilt for every output, which
                            // queries the option modules again each time.
                            List<string> serviceNames = GetOptionModulesList();

                            analogName = new ushort[5];
                            CfgAnalogOutput output = new CfgAnalogOutput();

                            output.ModuleType = OptionModuleType.EmbeddedTemperatureProbe;
                            output.OptionModuleNumber = ((i % 2) == 0) ? i / 2 : (i / 2) + 1;
                            output.SequenceNumber = i;
                            output.Index = ((i % 2) == 0) ? 2 : 1;

                            //// GET Analog output name from 32 byte
                            if ((deviceVersionNumber >= m_Name32ByteJBusVersion) && (m_Name32ByteJBusVersion != 0))
                            {
                                output.Name = nameByte32[index2];
                            }
                            else
                            {
                                Array.Copy(modbusData, 0, analogName, 0, 5);
                                output.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(analogName);
                            }

                            output.AvailableOutputType = GetAvailableOutputType();
                            output.AnalogType = GetIOType(modbusData[5]);
                            output.AnalogInputUnit = GetAnalogInputUnit(modbusData[6]);
                            output.XOneValue = (int)modbusData[7];
                            output.YOneValue = (int)new TwoWordsModBusValue(modbusData[8], modbusData[9]).DoubleValue;
                            output.XTwoValue = (int)modbusData[10];
                            output.YTwoValue = (int)new TwoWordsModBusValue(modbusData[11], modbusData[12]).DoubleValue;

                            // Words 13 and 14 hold the service id and word 15 the zero-based
                            // instance. For example, base name "Itemperature" with word 15 = 1
                            // becomes "Itemperature2", which is a key of optionModuleDictionary,
                            // so a later write maps it back.
                            int id = new TwoWordsModBusValue(modbusData[13], modbusData[14]).IntValue;
                            string serviceName = ServiceIdDictionary.GetInstance().GetNameFromId(id);

                            if (optionModuleServices.Contains(serviceName))
                                output.ServiceID = string.Format("{0}{1}", serviceName, modbusData[15] + 1);
                            else
                                output.ServiceID = serviceName;

                            output.OptionModuleServices = serviceNames;
                            // The raw instance word is kept so WriteServiceForced can reuse it for
                            // service names that are not in optionModuleDictionary.
                            output.InstanceType = (int)modbusData[15];
                            content.Outputs.Add(output);
                        }
                        else
                        {
                            successMarker = true;
                            break;
                        }

                        index2++;
                    }
                }

                // The result is OK only if every attempted block read returned data. The OK result
                // carries ServiceValue, which is the content filled above.
                if (!successMarker)
                {
                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DeviceRetCode.ModbusWrongNumberWordsReadFromDevice, String.Format("Unable to read the data"));
                }
            }
            else
            {
                // If the option modules cannot be read, no block is read and Inputs and Outputs
                // are left untouched.
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DeviceRetCode.ModbusWrongNumberWordsReadFromDevice, String.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        /// <summary>
        /// Get option module list
        /// </summary>
        /// <returns>List of the option modules.</returns>
        protected virtual List<string> GetOptionModulesList()
        {
            // Builds the service names an output can be linked to, one entry group per slot,
            // numbered by the slot's zero-based position.
            List<string> serviceNames = new List<string>();
            OptionModuleType[] optionModules = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, Protocol);

            int index = 0;

            foreach (var p in optionModules)
            {
                switch (p)
                {
                    case OptionModuleType.EmbeddedTemperatureProbe:
                        // A probe slot at position p offers IAnalogInputAbsVal numbered 2p+1 and
                        // 2p+2, the same numbering as the sequence numbers in ReadServiceForced.
                        serviceNames.Add(String.Format("{0}{1}", "IAnalogInputAbsVal", (index * 2) + 1));
                        serviceNames.Add(String.Format("{0}{1}", "IAnalogInputAbsVal", (index * 2) + 2));
                        break;

                    case OptionModuleType.PulseOutputAlarmModule:
                        // A PulseOutputAlarmModule slot at position p offers Itemperature numbered
                        // p+1. For example, modules [probe, pulse] give IAnalogInputAbsVal1,
                        // IAnalogInputAbsVal2 and Itemperature2.
                        serviceNames.Add(String.Format("{0}{1}", "Itemperature", index + 1));
                        break;
                }

                // The counter advances for every slot, including slots that add nothing, so the
                // numbers stay tied to the slot position.
                index++;
            }

            return serviceNames;
        }

        /// <summary>
        /// Get the available output Type
        /// </summary>
        /// <returns>Output type</returns>
        protected virtual IList<EnumValue> GetAvailableOutputType()
        {
            // The CfgAnalogInput serves only as a holder. Each call returns a new two-entry list
            // whose string ids are the prefix plus the enum name, for example
            // "AnalogicalMode_InstantValue".
            CfgAnalogInput content = new CfgAnalogInput();
            content.AvailableOutputType = new List<EnumValue>();

            content.AvailableOutputType.Add(new EnumValue { Value = (ushort)AnalogicalMode.InstantValue, EnumStringId = OutputTypeStr + AnalogicalMode.InstantValue.ToString() });
            content.AvailableOutputType.Add(new EnumValue { Value = (ushort)AnalogicalMode.ContAvg, EnumStringId = OutputTypeStr + AnalogicalMode.ContAvg.ToString() });
            return content.AvailableOutputType;
        }

        /// <summary>
        /// This function writes the values(Analog Inputs and Analog Outputs)  in Diris device configuration file 
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="service">Service configuration</param>
        /// <param name="value">Value of the service</param>
        /// <param name="protocol">The communication protocol</param>
        /// <returns>CmdResultOk:Success the command is executed</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        { 
            // This stays null if both lists are null or no item belongs to a probe slot. Otherwise
            // it holds the result of the last unlock, write or save step performed.
            ICmdResult cmdResult = null;
            ushort[] modbusData;

            ProtocolModBus.ProtocolModBus modbus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            // If the value is not a CSectionContentIOB30, nothing is written and a write error is
            // returned.
            CSectionContentIOB30 content = value as CSectionContentIOB30;

            if (content != null)
            {
                OptionModuleType[] optionModulesType = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, modbus);
                IList<CfgInputOutputBase> iaList = content.Inputs;
                IList<CfgInputOutputBase> oaList = content.Outputs;

                // The version is read once and applies to every item's choice of name storage
                // below.
                double deviceVersionNumber = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                if (optionModulesType != null)
                {
                    //---Input List---
                    if (iaList != null)
                    {
                        // One 13-word buffer is reused for every input item.
                        modbusData = new ushort[13];

                        // Each element is cast to CfgAnalogInput, so the list must contain only
                        // that type.
                        foreach (CfgAnalogInput item in iaList)
                        {
                            // The module number is one-based and indexes the slot array after
                            // subtracting one. Zero or negative numbers are skipped by the first
                            // test before any indexing happens.
                            if ((item.OptionModuleNumber >= 1) && ((optionModulesType[item.OptionModuleNumber - 1]) == OptionModuleType.EmbeddedTemperatureProbe))
                            {
                                // Each item follows the order unlock, name, block write, save. A
                                // failed unlock skips the write, but the loop continues with the
                                // next item.
                                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                                if (cmdResult != null && cmdResult.Success)
                                {
                                    //Write a command
                                    if ((deviceVersionNumber >= m_Name32ByteJBusVersion) && (m_Name32ByteJBusVersion != 0))
                                    {
                                        // The name goes to its own area at base + (SequenceNumber
                                        // - 1) * m_Length32Byte, and the result of that write is
                                        // not checked.
                                        Set32ByteName(item.Name, (ushort)(m_AddressInputName32Byte + (item.SequenceNumber - 1) * m_Length32Byte), s_dev_name, modbus, modbusService);
                                    }
                                    else
                                    {
                                        // Encodes the name into five words, which fill words 0 to
                                        // 4 of the block, the reverse of the read path's decoding.
                                        ushort[] value1 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(item.Name, 5);

                                        for (int index = 0; index < 5; index++)
                                        {
                                            modbusData[index] = value1[index];
                                        }
                                    }

                                    modbusData[5] = SetAnalogType(item.AnalogType);
                                    modbusData[6] = SetAnalogUnit(item.AnalogInputUnit);
                                    modbusData[7] = (ushort)item.XOneValue;
                                    // Y1 and Y2 are split into two words each, matching the
                                    // two-word values decoded on read.
                                    ushort[] value2 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(item.YOneValue);
                                    modbusData[8] = value2[0];
                                    modbusData[9] = value2[1];
                                    modbusData[10] = (ushort)item.XTwoValue;
                                    ushort[] value3 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(item.YTwoValue);
                                    modbusData[11] = value3[0];
                                    modbusData[12] = value3[1];

                                    // This is the same address formula as ReadServiceForced, so a
                                    // block read for a sequence number is written back to the same
                                    // registers.
                                    cmdResult = modbus.Write(s_dev_name, modbusService, (ushort)(m_Address + (item.SequenceNumber - 1) * m_InputOffset), modbusData);

                                    if (cmdResult != null && cmdResult.Success)
                                    {
                                        //save setting
                                        cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                                    }
                                }

                                // The loop stops once SequenceNumber reaches the configured input count.
                                if (item.SequenceNumber >= m_NumberofInputs)
                                    break;
                            }
                        }
                    }

                    //---Output List---
                    if (oaList != null)
                    {
                        // Output blocks add three words to the input layout: words 13 and 14 hold
                        // the service id and word 15 the instance.
                        modbusData = new ushort[16];

                        // Each element is cast to CfgAnalogOutput, so the list must contain only
                        // that type.
                        foreach (CfgAnalogOutput item in oaList)
                        {
                            if ((item.OptionModuleNumber >= 1) && ((optionModulesType[item.OptionModuleNumber - 1]) == OptionModuleType.EmbeddedTemperatureProbe))
                            {
                                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                                if (cmdResult != null && cmdResult.Success)
                                {
                                    if ((deviceVersionNumber >= m_Name32ByteJBusVersion) && (m_Name32ByteJBusVersion != 0))
                                    {
                                        Set32ByteName(item.Name, (ushort)(m_AddressOutputName32Byte + (item.SequenceNumber - 1) * m_Length32Byte), s_dev_name, modbus, modbusService);
                                    }
                                    else
                                    {
                                        ushort[] value1 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(item.Name, 5);

                                        for (int index = 0; index < 5; index++)
                                        {
                                            modbusData[index] = value1[index];
                                        }
                                    }

                                    modbusData[5] = SetAnalogType(item.AnalogType);
                                    modbusData[6] = SetAnalogUnit(item.AnalogInputUnit);
                                    modbusData[7] = (ushort)item.XOneValue;
                                    ushort[] value2 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(item.YOneValue);
                                    modbusData[8] = value2[0];
                                    modbusData[9] = value2[1];
                                    modbusData[10] = (ushort)item.XTwoValue;
                                    ushort[] value3 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(item.YTwoValue);
                                    modbusData[11] = value3[0];
                                    modbusData[12] = value3[1];

                                    //Service ID
                                    if (!string.IsNullOrEmpty(item.ServiceID))
                                    {
                                        int serviceId;

                                        // A suffixed name stored in the dictionary is written as
                                        // its base service's id plus a fixed instance. For
                                        // example, "Itemperature2" writes the id of "Itemperature"
                                        // with word 15 = 1. Any other name is looked up as a
                                        // whole, and its InstanceType is written.
                                        if (optionModuleDictionary.Keys.Contains(item.ServiceID))
                                        {
                                            OptionModuleServiceItem it = optionModuleDictionary[item.ServiceID];

                                            serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(it.ServiceName);

                                            modbusData[15] = it.InstanceIndex;
                                        }
                                        else
                                        {
                                            serviceId = ServiceIdDictionary.GetInstance().GetIdFromName(item.ServiceID);

                                            modbusData[15] = (ushort)item.InstanceType;
                                        }

                                        // The id is split into two words, the reverse of the
                                        // TwoWordsModBusValue decoding on read.
                                        ushort[] value4 = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(serviceId);
                                        modbusData[13] = value4[0];
                                        modbusData[14] = value4[1];
                                    }
                                    else
                                    {
                                        modbusData[13] = 0;
                                        modbusData[14] = 0;
                                        modbusData[15] = 0;
                                    }

                                    // Written even when ServiceID is empty, in which case words 13
                                    // to 15 are zero.
                                    cmdResult = modbus.Write(s_dev_name, modbusService, (ushort)(m_AddressOutputs + (item.SequenceNumber - 1) * m_OutputsOffset), modbusData);

                                    if (cmdResult != null && cmdResult.Success)
                                    {
                                        //save setting
                                        cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                                    }
                                }

                                // This stops after the item whose SequenceNumber reaches the
                                // configured output count, mirroring the input loop.
                                if (item.SequenceNumber >= m_NumberofOutputs)
                                    break;
                            }
                        }
                    }

                }
                else
                {
                    // The option modules could not be read, so no output or input is written and
                    // the result reports a write error.
                    cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, (int)DeviceRetCode.ModbusWriteError);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, (int)DeviceRetCode.ModbusWriteError);
            }

            return cmdResult;
        }
    }
}
