/*
 * Reads and writes the logical input and output settings of a Modbus device and keeps them in a
 * CSectionContentIOB30 section. ReadServiceForced first gets the option module list, then builds
 * the input and output numbers from the configured counts. For each number it reads a fixed
 * register block at a base address plus a per-number offset and decodes it into CfgLogicalInput or
 * CfgLogicalOutput objects. WriteServiceForced walks the same objects back, encoding each one into
 * those register blocks and wrapping each entry in UnlockRegister and SaveRegister calls. The
 * device JBUS version, compared against several version thresholds, decides the name format and
 * whether pulse unit choices are offered.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Protocol;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueLogicalIOConfigurationB30 : DirisValueIOConfigurationB30
    {
        /// <summary>
        /// Name of the XML attribute that holds the lowest JBUS version for which the extended
        /// pulse unit list is offered.
        /// </summary>
        private const string XML_ATTR_EXTENDED_UNIT_JBUS_VERSION = "ExtendedUnitJBusVersion";        

        /// <summary>
        /// Parsed from the attribute above. If the attribute is missing or does not parse, it stays
        /// 0, and any non-negative JBUS version then passes the check in ReadServiceForced.
        /// </summary>
        private UInt16 m_ExtendedUnitJBusVersion;

        /// <summary>
        /// Prefix for the string ids of mode choices, so NOT_USED becomes "LogicalIOMode_NOT_USED".
        /// </summary>
        private string ModeStr = "LogicalIOMode_";

        /// <summary>
        /// Prefix for the string ids of pulse unit choices, built the same way as ModeStr.
        /// </summary>
        private string PulseUnitstr = "PulseUnit_";

        /// <summary>
        /// Lets the base class parse the node first, then reads only the extended unit version
        /// attribute. It also creates the empty value holders that ReadServiceForced later casts
        /// and fills.
        /// </summary>
        public DirisValueLogicalIOConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr_ExtendedUnitJBusVersion = xml_node_param.Attribute(XML_ATTR_EXTENDED_UNIT_JBUS_VERSION);
                if (attr_ExtendedUnitJBusVersion != null)
                {
                    // TryParse writes 0 to the field on failure, so a malformed value behaves like
                    // a missing one.
                    if (!UInt16.TryParse(attr_ExtendedUnitJBusVersion.Value, out m_ExtendedUnitJBusVersion))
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

            m_protoValue = new ModBusValueList();
            // ReadServiceForced depends on this exact type, because it casts m_serviceValue to
            // CSectionContentIOB30 and fills its Inputs and Outputs.
            m_serviceValue = new CSectionContentIOB30();
        }

        /// <summary>
        /// Empty body: the section content is built directly in ReadServiceForced, not by this
        /// hook.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// param may be a Dictionary mapping ParamType to the numbers wanted. When it is null or
        /// not that type, every input and output is read. When it is a dictionary, only the listed
        /// numbers are read, and a missing key means no entries of that kind. Failure to get the
        /// module list, or any failed register read, gives code -4.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;
            bool isAnErrorOcuured = false;
            ProtocolModBus.ProtocolModBus proto_modbus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentIOB30 serivceContent = m_serviceValue as CSectionContentIOB30;
            // Both name lists are replaced once the module list is known. They stay empty only on
            // the early error path.
            IList<String> inputsNames = new List<string>() ;
            IList<String> multiFluidInputsName = new List<string>();

            UInt16 inAddress = m_Address;
            UInt16 outAddress = m_AddressOutputs;
            UInt16 multiFluidAddress = m_AddressMultiFluid;

            // A null result means the module list could not be read, and the whole call fails with
            // -4 before any register is read.
            OptionModuleType[] opModuleType = ReadOptionModule(proto_modbus);

            // Set by each Get32ByteNames call. The output section uses the value from the last
            // call, made just before the output loop.
            double jbusVersion;

            if (opModuleType != null)
            {
                // The entries are copied with ToList, so later changes to the caller's lists do
                // not affect this read.
                Dictionary<ParamType, List<int>> paramDict = param as Dictionary<ParamType, List<int>>;
                List<int> inputsNumberToRead = null;
                List<int> outputsNumberToRead = null;
                if (paramDict != null)
                {
                    if (paramDict.ContainsKey(ParamType.LogicalInput))
                    {
                        inputsNumberToRead = paramDict[ParamType.LogicalInput].ToList();
                    }
                    if (paramDict.ContainsKey(ParamType.LogicalOutput))
                    {
                        outputsNumberToRead = paramDict[ParamType.LogicalOutput].ToList();
                    }
                }

                List<int> inputNumberToRead;
                List<int> outputNumberToRead;
                // The numbers come from the configured counts only. For example, 4 inputs and 2
                // outputs give [1,2,3,4] and [1,2].
                UpdateInputOutputNumberList(opModuleType, out inputNumberToRead, out outputNumberToRead);

                // Names are fetched for every candidate input, not just the filtered ones, so the
                // name lists line up by position with inputNumberToRead.
                inputsNames = Get32ByteNames(m_AddressInputName32Byte, m_Length32Byte, inputNumberToRead, out jbusVersion);
                multiFluidInputsName = Get32ByteNames(m_AddressMultiFluidName32Byte, m_Length32Byte, inputNumberToRead, out jbusVersion);

                // A fresh list is made on each call, so earlier read results never mix with the
                // new ones.
                serivceContent.Inputs = new List<CfgInputOutputBase>();

                // Position in inputNumberToRead. It advances for skipped numbers too, which keeps
                // it aligned with the name lists.
                int inputsCount = 0;
                foreach (int inputNumber in inputNumberToRead)
                {
                    // A non-null dictionary without a LogicalInput key leaves inputsNumberToRead
                    // null, so no input passes this test.
                    if (paramDict == null || (inputsNumberToRead != null && inputsNumberToRead.Contains(inputNumber)))
                    {
                        // inputs
                        inAddress = (ushort)(m_Address + ((inputNumber - 1) * m_InputOffset));
                        // Each input also has a multi-fluid block. Both blocks must be read for
                        // the input to be kept.
                        multiFluidAddress = (ushort)(m_AddressMultiFluid + ((inputNumber - 1) * m_OccuranceOffsetMultiFluid));
                        UInt16[] reg = proto_modbus.ReadOperation(inAddress, m_Length, null);
                        UInt16[] multiFluidReg = proto_modbus.ReadOperation(multiFluidAddress, m_LenghtMultiFluid, null);
                        if (reg != null && multiFluidReg != null)
                        {
                            CfgLogicalInput input = new CfgLogicalInput();

                            // When fewer names came back than there are inputs, the names are left
                            // unset. On older versions the multi-fluid name can still be filled
                            // from the registers below.
                            if (inputNumberToRead.Count > inputsNames.Count)
                            { }
                            else
                            {
                                input.Name = inputsNames[inputsCount];
                                input.MultiFluidName = multiFluidInputsName[inputsCount];
                            }

                            // Records whether this device version supports editing the long name.
                            UpdateName(jbusVersion, input);

                            input.ModuleType = OptionModuleType.LOG_IO;
                            // Maps inputs to a zero-based pair index: inputs 1 and 2 map to 0, and
                            // inputs 3 and 4 map to 1.
                            input.OptionModuleNumber = GetOptionModuleFromInputNumber(inputNumber);
                            input.Index = inputNumber;
                            input.SequenceNumber = inputNumber;
                            input.Mode = GetMode(reg[0], multiFluidReg[0]);
                            // The index passed is zero-based, which is why 1 is subtracted from
                            // the input number.
                            input.AvailableLogicalIOMode = GetInputModeAccordingToInputNumber(inputNumber - 1, input.Mode);
                            // Register 1 holds the input kind: 0 means contact, and any other
                            // value means pulse.
                            input.IOType = (reg[1] == 0) ? InputType.CONTACT_INPUT : InputType.PULSE_INPUT;
                            // Registers 2 and 3 form one value stored in hundredths. A combined
                            // value of 257 gives a weight of 2.57.
                            input.PulseMeterWeight = new TwoWordsModBusValue(reg[2], reg[3]).DoubleValue / 100;

                            // If this check fails, AvailablePulseUnit keeps whatever the new
                            // object holds, and GetPulseMeterUnit receives the same version
                            // numbers to choose how to decode the unit.
                            if (jbusVersion >= m_ExtendedUnitJBusVersion)
                                input.AvailablePulseUnit = GetAvailablePulseUnit();
                            input.PulseMeterUnit = GetPulseMeterUnit(reg[4], jbusVersion, m_ExtendedUnitJBusVersion, input.AvailablePulseUnit);
                            // The raw unit register is also kept unchanged next to the decoded
                            // PulseMeterUnit.
                            input.Unit = (int)reg[4];

                            // Register 5 is in hundredths: a raw value of 29 gives 0.29.
                            input.TimeOnOff = reg[5] / 100.0;

                            // Between the extended-name and 32-byte-name versions, the multi-fluid
                            // name is 8 words starting at register 2. Below the extended version
                            // it is 4 words. At or above the 32-byte version, the name read by
                            // Get32ByteNames is kept.
                            if (jbusVersion < m_Name32ByteJBusVersion && jbusVersion >= m_ExtendedNameJBusVersion)
                            {
                                UInt16[] multiFluidInput = new ushort[8];
                                Array.Copy(multiFluidReg, 2, multiFluidInput, 0, 8);
                                string name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(multiFluidInput);
                                input.MultiFluidName = name;
                            }
                            else if (jbusVersion < m_ExtendedNameJBusVersion)
                            {
                                UInt16[] multiFluidInput = new ushort[4];
                                Array.Copy(multiFluidReg, 2, multiFluidInput, 0, 4);
                                string name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(multiFluidInput);
                                input.MultiFluidName = name;
                            }

                            // Registers 10 and 11 follow the name area in both layouts. The write
                            // path puts them back at the same positions.
                            input.Nature = (int)multiFluidReg[10];
                            input.Usage = (int)multiFluidReg[11];

                            serivceContent.Inputs.Add(input);
                        }
                        else
                        {
                            // Only the input loop stops here. The outputs below are still read,
                            // but the call then returns -4.
                            isAnErrorOcuured = true;
                            break;
                        }
                    }
                    inputsCount++;
                }

                // The version from this call replaces the one from the input name reads and is
                // used by UpdateName for outputs.
                IList<String> outputsNames = Get32ByteNames(m_AddressOutputName32Byte, m_Length32Byte, outputNumberToRead, out jbusVersion);

                //Outputs
                serivceContent.Outputs = new List<CfgInputOutputBase>();
                // The counter is reused as the position in outputNumberToRead, so it starts again
                // at the first output name.
                inputsCount = 0;

                foreach (int outputNumber in outputNumberToRead)
                {
                    // Same filter rule as for inputs, applied with the LogicalOutput key.
                    if (paramDict == null || (outputsNumberToRead != null && outputsNumberToRead.Contains(outputNumber)))
                    {
                        // Output blocks use their own base address and per-output offset. For
                        // output 3 with an offset of 10, the address is m_AddressOutputs + 20.
                        outAddress = (ushort)(m_AddressOutputs + ((outputNumber - 1) * m_OutputsOffset));
                        UInt16[] reg = proto_modbus.ReadOperation(outAddress, m_LengthOutputs, null);
                        if (reg != null)
                        {
                            CfgLogicalOutput output = new CfgLogicalOutput();

                            if (outputNumberToRead.Count > outputsNames.Count)
                            { }
                            else
                                output.Name = outputsNames[inputsCount];

                            UpdateName(jbusVersion, output);

                            output.ModuleType = OptionModuleType.LOG_IO;
                            // Outputs map to one-based pairs: outputs 1 and 2 map to module 1,
                            // outputs 3 and 4 map to module 2.
                            output.OptionModuleNumber = GetOutputOptionModuleNumber(outputNumber);
                            output.SequenceNumber = outputNumber;
                            output.Index = outputNumber;
                            // Register 0 of the output block uses the same 0 means contact,
                            // otherwise pulse encoding as input register 1.
                            output.IOType = (reg[0] == 0) ? InputType.CONTACT_INPUT : InputType.PULSE_INPUT;
                            serivceContent.Outputs.Add(output);
                        }
                        else
                        {
                            isAnErrorOcuured = true;
                            break;
                        }
                    }
                    inputsCount++;
                }

                if (!isAnErrorOcuured)
                {
                    // ServiceValue exposes the section just filled, so callers receive all inputs
                    // and outputs that were read.
                    ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
                }
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
            }

            return ret;
        }

        /// <summary>
        /// Sets the "Name" dependency entry. An existing entry is replaced and a missing one is
        /// added, so repeated reads keep a single entry. The name counts as supported only if the
        /// 32-byte threshold is nonzero and the version reaches it. A threshold of 0 therefore
        /// always marks it unsupported.
        /// </summary>
        private void UpdateName(double jbusVersion, CfgInputOutputBase logicalInput)
        {
            if (logicalInput.PropertyDependencyDictionary.Keys.Contains("Name"))
            {
                logicalInput.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem()
                {
                    MinJbusVersion = m_Name32ByteJBusVersion,
                    IsSupportedInCurrentVersion = (jbusVersion >= m_Name32ByteJBusVersion) && (m_Name32ByteJBusVersion != 0)
                };
            }
            else
            {
                logicalInput.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem()
                {
                    MinJbusVersion = m_Name32ByteJBusVersion,
                    IsSupportedInCurrentVersion = (jbusVersion >= m_Name32ByteJBusVersion) && (m_Name32ByteJBusVersion != 0)
                });
            }
        }

        /// <summary>
        /// Virtual so that other device variants can get the module list in another way. Callers
        /// treat null as a failed read.
        /// </summary>
        protected virtual OptionModuleType[] ReadOptionModule(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            return DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, protocolModBus);
        }

        /// <summary>
        /// Rounds outputNumber / 2 up: 1 gives 1, 2 gives 1, and 5 gives 3.
        /// </summary>
        protected virtual int GetOutputOptionModuleNumber(int outputNumber)
        {
            return (outputNumber % 2 == 0) ? ((outputNumber / 2)) : ((outputNumber / 2) + 1);
        }

        /// <summary>
        /// Gives the position of a number within its pair: odd numbers give 1 and even numbers give
        /// 2.
        /// </summary>
        protected virtual int GetInputIndexNumber(int inputNumber)
        {
            return (inputNumber % 2 == 0) ? 2 : 1;
        }

        /// <summary>
        /// Builds both lists in one pass up to the larger count. A count of zero leaves its list
        /// empty. The lists depend only on m_NumberofInputs and m_NumberofOutputs.
        /// </summary>
        protected virtual void UpdateInputOutputNumberList(OptionModuleType[] optionModule, out List<int> inputToRead, out List<int> outputToRead)
        {
            inputToRead = new List<int>();
            outputToRead = new List<int>();
            int count = 1;

            for (; count <= m_NumberofInputs || count <= m_NumberofOutputs; count++)
            {
                if (count <= m_NumberofInputs)
                {
                    inputToRead.Add(count);
                }
                if (count <= m_NumberofOutputs)
                {
                    outputToRead.Add(count);
                }
            }
        }

        /// <summary>
        /// Returns a zero-based pair index: 1 and 2 give 0, 3 and 4 give 1, and 6 gives 6 / 2 - 1 =
        /// 2.
        /// </summary>
        protected virtual int GetOptionModuleFromInputNumber(int inputNumber)
        {
            int index = 0;                
            
            if (inputNumber == 1 || inputNumber == 2)
            {
                index = 0;
            }
            else
            {                
                if (inputNumber % 2 == 0)
                {
                    index = inputNumber / 2 - 1;
                }
                else
                {
                    index = inputNumber / 2;
                }
            }

            return index;
        }

        /// <summary>
        /// inputNumber is zero-based here. The first input offers four modes, the second offers
        /// three without TARIFF_COMMAND, and every later one offers only NOT_USED and
        /// IMPULSION_COUNTER.
        /// </summary>
        protected virtual IList<EnumValue> GetInputModeAccordingToInputNumber(int inputNumber,LogicalIOMode mode)
        {
            // A temporary CfgLogicalInput only holds the list being built. Only its
            // AvailableLogicalIOMode is returned.
            CfgLogicalInput input = new CfgLogicalInput();
            input.AvailableLogicalIOMode = new List<EnumValue>();

            if (inputNumber == 0)
            {
                input.AvailableLogicalIOMode = new List<EnumValue>();
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.NOT_USED, EnumStringId = ModeStr + LogicalIOMode.NOT_USED.ToString() });
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.IMPULSION_COUNTER, EnumStringId = ModeStr + LogicalIOMode.IMPULSION_COUNTER.ToString() });
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.TARIFF_COMMAND, EnumStringId = ModeStr + LogicalIOMode.TARIFF_COMMAND.ToString() });
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.ALL_TARIFF_COMMAND, EnumStringId = ModeStr + LogicalIOMode.ALL_TARIFF_COMMAND.ToString() });
            }
            else if (inputNumber == 1)
            {
                input.AvailableLogicalIOMode = new List<EnumValue>();
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.NOT_USED, EnumStringId = ModeStr + LogicalIOMode.NOT_USED.ToString() });
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.IMPULSION_COUNTER, EnumStringId = ModeStr + LogicalIOMode.IMPULSION_COUNTER.ToString() });
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.ALL_TARIFF_COMMAND, EnumStringId = ModeStr + LogicalIOMode.ALL_TARIFF_COMMAND.ToString() });
            }
            else
            {
                input.AvailableLogicalIOMode = new List<EnumValue>();
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.NOT_USED, EnumStringId = ModeStr + LogicalIOMode.NOT_USED.ToString() });
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)LogicalIOMode.IMPULSION_COUNTER, EnumStringId = ModeStr + LogicalIOMode.IMPULSION_COUNTER.ToString() });
            }

            // These modes are not normally offered. They are appended when the device already
            // reports one of them, so the current mode is always among the choices.
            if (mode == LogicalIOMode.COM_DRIVEN || mode == LogicalIOMode.DRIVER_MODE || mode == LogicalIOMode.ALARM)
            {
                input.AvailableLogicalIOMode.Add(new EnumValue() { Value = (int)mode, EnumStringId = ModeStr + mode.ToString() });
            }

            return input.AvailableLogicalIOMode;
        }

        /// <summary>
        /// Builds a new list on each call, in a fixed order. Each choice pairs the enum value with
        /// "PulseUnit_" plus the enum name.
        /// </summary>
        private IList<EnumValue> GetAvailablePulseUnit()
        {
            IList<EnumValue> pulseUnits = new List<EnumValue>();
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.NoUnit, EnumStringId = PulseUnitstr + PulseUnit.NoUnit.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.A, EnumStringId = PulseUnitstr + PulseUnit.A.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.mA, EnumStringId = PulseUnitstr + PulseUnit.mA.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.dmA, EnumStringId = PulseUnitstr + PulseUnit.dmA.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.cmA, EnumStringId = PulseUnitstr + PulseUnit.cmA.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.MA, EnumStringId = PulseUnitstr + PulseUnit.MA.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.W, EnumStringId = PulseUnitstr + PulseUnit.W.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.mW, EnumStringId = PulseUnitstr + PulseUnit.mW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.dmW, EnumStringId = PulseUnitstr + PulseUnit.dmW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.cmW, EnumStringId = PulseUnitstr + PulseUnit.cmW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.MW, EnumStringId = PulseUnitstr + PulseUnit.MW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.GW, EnumStringId = PulseUnitstr + PulseUnit.GW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.TW, EnumStringId = PulseUnitstr + PulseUnit.TW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.PW, EnumStringId = PulseUnitstr + PulseUnit.PW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.ux, EnumStringId = PulseUnitstr + PulseUnit.ux.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.mux, EnumStringId = PulseUnitstr + PulseUnit.mux.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.mmux, EnumStringId = PulseUnitstr + PulseUnit.mmux.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.cmux, EnumStringId = PulseUnitstr + PulseUnit.cmux.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.Mux, EnumStringId = PulseUnitstr + PulseUnit.Mux.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.Kux, EnumStringId = PulseUnitstr + PulseUnit.Kux.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.M, EnumStringId = PulseUnitstr + PulseUnit.M.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.k, EnumStringId = PulseUnitstr + PulseUnit.k.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kA, EnumStringId = PulseUnitstr + PulseUnit.kA.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kW, EnumStringId = PulseUnitstr + PulseUnit.kW.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kvar, EnumStringId = PulseUnitstr + PulseUnit.kvar.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kVAr, EnumStringId = PulseUnitstr + PulseUnit.kVAr.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kvarh, EnumStringId = PulseUnitstr + PulseUnit.kvarh.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kWh, EnumStringId = PulseUnitstr + PulseUnit.kWh.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.m3, EnumStringId = PulseUnitstr + PulseUnit.m3.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.l, EnumStringId = PulseUnitstr + PulseUnit.l.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.h, EnumStringId = PulseUnitstr + PulseUnit.h.ToString() });            
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kWhA, EnumStringId = PulseUnitstr + PulseUnit.kWhA.ToString() });            
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.kWhB, EnumStringId = PulseUnitstr + PulseUnit.kWhB.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.Fuel, EnumStringId = PulseUnitstr + PulseUnit.Fuel.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.Water, EnumStringId = PulseUnitstr + PulseUnit.Water.ToString() });
            pulseUnits.Add(new EnumValue() { Value = (int)PulseUnit.Steam, EnumStringId = PulseUnitstr + PulseUnit.Steam.ToString() });
            return pulseUnits;
        }
        /// <summary>
        /// Writes each input and output back with the sequence UnlockRegister, write blocks,
        /// SaveRegister, where each step runs only if the previous result succeeded. ret is
        /// reassigned for every entry, so the returned result reflects the last entry processed. If
        /// value is not a CSectionContentIOB30 or the module list is null, it returns -2.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name,
            ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult ret = null;
            UInt16[] inputReg;
            UInt16[] outputReg;
            UInt16[] multiFluidInfo;

            ProtocolModBus.ProtocolModBus protocol_mb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mb = service as ServiceModBusCfg;

            CSectionContentIOB30 contentIO = value as CSectionContentIOB30;
            if (contentIO != null)
            {
                IList<CfgInputOutputBase> inputs = contentIO.Inputs;
                IList<CfgInputOutputBase> outputs = contentIO.Outputs;


                OptionModuleType[] opModuleType = ReadOptionModule(protocol_mb);
                if (opModuleType != null)
                {
                    // The version is read once and decides, for every input and output, the name
                    // layout and whether 32-byte names are written.
                    double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);

                    // Both buffers are allocated once and reused for every input. Their sizes
                    // match the 6-register input block and the 12-register multi-fluid block read
                    // back in ReadServiceForced.
                    inputReg = new UInt16[6];
                    multiFluidInfo = new UInt16[12];
                    foreach (CfgLogicalInput input in inputs)
                    {
                        // Module number 0 skips the module type check. Any other value is a
                        // zero-based index into opModuleType.
                        if (input.OptionModuleNumber == 0 || (opModuleType[input.OptionModuleNumber] == OptionModuleType.LOG_IO))
                        {
                            // Each entry gets its own unlock and save, so entries written before a
                            // later failure stay saved.
                            ret = UnlockRegister(s_dev_name, service, value, protocol);
                            if (ret != null && ret.Success)
                            {
                                // Register order mirrors the read path: mode, kind, two weight
                                // words, unit, then on and off time.
                                inputReg[0] = SetMode(input.Mode);
                                inputReg[1] = (UInt16)((input.IOType == InputType.CONTACT_INPUT) ? 0 : 1);
                                // The weight is scaled to hundredths and rounded. 2.567 gives 257.
                                UInt16[] weight = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)Math.Round(input.PulseMeterWeight * 100));
                                inputReg[2] = weight[0];
                                inputReg[3] = weight[1];
                                inputReg[4] = SetPulseMeterUnit(input.PulseMeterUnit);
                                // Hundredths, rounded. 0.29 gives 29.
                                inputReg[5] = (UInt16)Math.Round(input.TimeOnOff * 100);

                                // The address uses SequenceNumber, not Index.
                                ret = protocol_mb.Write(s_dev_name, service_mb, (UInt16)(m_Address + ((input.SequenceNumber - 1) * m_InputOffset)), inputReg);

                                if (ret != null && ret.Success)
                                {
                                    // Word 0 is 1 only for IMPULSION_COUNTER. Word 1 holds the
                                    // zero-based input position.
                                    multiFluidInfo[0] = (UInt16)(input.Mode == LogicalIOMode.IMPULSION_COUNTER ? 1 : 0);
                                    multiFluidInfo[1] = (UInt16)(input.SequenceNumber - 1);

                                    // The same version windows as in the read path: 8 name words
                                    // on extended-name versions, 4 words below them. At or above
                                    // the 32-byte version, words 2 to 9 are not filled here.
                                    if (jbusVersion < m_Name32ByteJBusVersion && jbusVersion >= m_ExtendedNameJBusVersion)
                                    {
                                        weight = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.MultiFluidName, 8);
                                        multiFluidInfo[2] = weight[0];
                                        multiFluidInfo[3] = weight[1];
                                        multiFluidInfo[4] = weight[2];
                                        multiFluidInfo[5] = weight[3];
                                        multiFluidInfo[6] = weight[4];
                                        multiFluidInfo[7] = weight[5];
                                        multiFluidInfo[8] = weight[6];
                                        multiFluidInfo[9] = weight[7];
                                    }
                                    else if (jbusVersion < m_ExtendedNameJBusVersion)
                                    {
                                        weight = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.MultiFluidName, 4);
                                        multiFluidInfo[2] = weight[0];
                                        multiFluidInfo[3] = weight[1];
                                        multiFluidInfo[4] = weight[2];
                                        multiFluidInfo[5] = weight[3];
                                    }

                                    // Nature and usage go to words 10 and 11, where
                                    // ReadServiceForced reads them.
                                    multiFluidInfo[10] = (ushort)input.Nature;
                                    multiFluidInfo[11] = (ushort)input.Usage;

                                    // The multi-fluid block is written only after the main input
                                    // block write succeeded.
                                    ret = protocol_mb.Write(s_dev_name, service_mb, (UInt16)(m_AddressMultiFluid + ((input.SequenceNumber - 1) * m_OccuranceOffsetMultiFluid)), multiFluidInfo);
                                }

                                if (ret != null && ret.Success)
                                {
                                    // Long names are written to their own areas, one
                                    // m_Length32Byte slot per sequence number, just before the
                                    // save.
                                    if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
                                    {
                                        Set32ByteName(input.Name, (ushort)(m_AddressInputName32Byte + ((input.SequenceNumber - 1) * m_Length32Byte)), s_dev_name, protocol_mb, service_mb);

                                        Set32ByteName(input.MultiFluidName, (ushort)(m_AddressMultiFluidName32Byte + ((input.SequenceNumber - 1) * m_Length32Byte)), s_dev_name, protocol_mb, service_mb);
                                    }

                                    // SaveRegister runs only when the earlier writes for this
                                    // input succeeded.
                                    ret = SaveRegister(s_dev_name, service, value, protocol);
                                }
                            }

                            // Once SequenceNumber reaches m_NumberofInputs, the remaining inputs
                            // are not written.
                            if (input.SequenceNumber >= m_NumberofInputs)
                            {
                                break;
                            }
                        }
                    }

                    // Each output block is a single register holding the kind.
                    outputReg = new UInt16[1];

                    foreach (CfgLogicalOutput output in outputs)
                    {
                        // Here the module number is one-based, so module n is checked at
                        // opModuleType[n - 1]. Module 0 skips the check, as it does for inputs.
                        if (output.OptionModuleNumber == 0 || (output.OptionModuleNumber >= 1 && opModuleType[output.OptionModuleNumber - 1] == OptionModuleType.LOG_IO))
                        {
                            ret = UnlockRegister(s_dev_name, service, value, protocol);
                            if (ret != null && ret.Success)
                            {
                                outputReg[0] = (UInt16)((output.IOType == InputType.CONTACT_INPUT) ? 0 : 1);
                                // The address uses SequenceNumber with the output base and offset,
                                // matching the read path.
                                ret = protocol_mb.Write(s_dev_name, service_mb, (UInt16)(m_AddressOutputs + ((output.SequenceNumber - 1) * m_OutputsOffset)), outputReg);

                                if (ret != null && ret.Success)
                                {
                                    // Output long names follow the same version rule as input
                                    // names.
                                    if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
                                    {
                                        Set32ByteName(output.Name, (ushort)(m_AddressOutputName32Byte + ((output.SequenceNumber - 1) * m_Length32Byte)), s_dev_name, protocol_mb, service_mb);
                                    }

                                    // The save runs only when the output write succeeded.
                                    ret = SaveRegister(s_dev_name, service, value, protocol);
                                }
                            }

                            // Same rule as for inputs: writing stops once SequenceNumber
                            // reaches m_NumberofOutputs.
                            if (output.SequenceNumber >= m_NumberofOutputs)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // -2 signals that the module list could not be read, and nothing is written.
                    ret = new CmdResult(s_dev_name, service_mb.ServiceName, -2);
                }
            }
            else
            {
                // -2 is also returned when the value is not a CSectionContentIOB30.
                ret = new CmdResult(s_dev_name, service_mb.ServiceName, -2);
            }

            return ret;
        }
    }
}
