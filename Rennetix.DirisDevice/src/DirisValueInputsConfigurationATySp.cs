/*
 * Converts the device's digital-input configuration between a list of 14 CfgInput entries and a
 * 28-word Modbus block. A read first fetches four option words to learn which external input slots
 * are available, then reads the input block. It builds internal inputs 1–4, then internal inputs
 * 5–6, then external inputs 1–8, each with its function, contact type and list of selectable
 * functions. That list includes GenRst only when the device's JBus version reaches the
 * ExtendedJBusVersion attribute from the configuration node. A write expects the same entry order,
 * unlocks registers first when m_IsUnlockRequired is 1, sends all 28 words and then calls
 * SaveRegister.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputsConfigurationATySp : DirisValueATySPConfiguration
    {
        #region Const strings
        /// <summary>
        /// Name of the configuration attribute that holds the JBus version from which GenRst
        /// becomes selectable.
        /// </summary>
        protected const string XML_ATTR_EXTENDED_JBUSVERSION = "ExtendedJBusVersion";
        #endregion

        /// <summary>
        /// Stays 0 when the attribute is missing or does not parse as a UInt16, and a value of 0
        /// turns the extended function list off in every read.
        /// </summary>
        protected UInt16 m_ExtendedJBusVersion;

        /// <summary>
        /// The four words read from this address are the option words. Each word equal to 0x20
        /// marks two external input slots as available, as the external-input loop shows.
        /// </summary>
        private const UInt16 optionAddress = 0x5402;
        private const UInt16 optionLength = 0x4;
        /// <summary>
        /// The value an option word must hold for its external slots to count as available.
        /// </summary>
        private const UInt16 inputModuleID = 0x20;
        private const UInt16 totalInternalInputs = 6;

        /// <summary>
        /// Prefix joined to the enum name to form each EnumStringId, for example
        /// SwitchInputFunction_CommandOnS1.
        /// </summary>
        private string SwitchInputFunctionstr = "SwitchInputFunction_";

        public DirisValueInputsConfigurationATySp(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // ReadServiceForced casts m_serviceValue to CSectionContentInputsATyS and clears its
            // Inputs list, so the content type created here must match.
            m_serviceValue = new CSectionContentInputsATyS();
            var inputsATyS = xml_node_param.Attribute(XML_ATTR_EXTENDED_JBUSVERSION);
            if (inputsATyS != null)
            {
                // TryParse sets the field to 0 when parsing fails, so a malformed attribute
                // behaves like an absent one.
                if(!UInt16.TryParse(inputsATyS.Value, out m_ExtendedJBusVersion))
                {
                }
            }
            else
            {
            }

        }

        /// <summary>
        /// This override is empty in this class; Inputs is rebuilt directly by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        #region Read overrides

        /// <summary>
        /// Two reads are needed: first the option words, then the input block. If either read
        /// fails, the method returns ERR_MODBUS_READ naming the slave address. Only a failed first
        /// read leaves Inputs untouched; if the block read fails, Inputs has already been emptied.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            UInt16[] modbusValues;
            UInt16[] inputModuleConfigValues;

            var modbusProtocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var content = m_serviceValue as CSectionContentInputsATyS;

            inputModuleConfigValues = modbusProtocol.ReadOperation(optionAddress, optionLength);

            //Need to parse inputModuleConfigValue for no. of external input modules
            //Each input module has, 32 bytes of data starting with ID=0x20 which has 4 inputs
            if (inputModuleConfigValues != null)
            {
                var numOfExternalInputModules = (from opt in inputModuleConfigValues
                                                 where opt == inputModuleID
                                                 select opt).Count() * 2;

                // Clearing happens before the block read, so a failed block read leaves an empty
                // list instead of stale inputs.
                content.Inputs.Clear();

                // The version is fetched once per read and compared with m_ExtendedJBusVersion for
                // every input below.
                double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol); //Value e.g. 32

                // The block must hold at least 28 words. Words 0–1 are the functions and 2–3 the
                // contact types of internal inputs 5–6. Words 4–7 are the functions and 8–11 the
                // types of inputs 1–4. Words 12–19 are the functions and 20–27 the types of
                // external inputs 1–8.
                modbusValues = modbusProtocol.ReadOperation(this.m_Address, this.m_Length);
                if (modbusValues != null)
                {
                    // Internal inputs 1–4 come first in Inputs. Input n reads its function from
                    // word n+3 and its type from word n+7; for example, input 2 uses words 5 and
                    // 9.
                    for (int idxIntInput = 0; idxIntInput < 4; idxIntInput++)
                    {

                        var input = new CfgInput();
                        input.IsExternal = false;
                        input.IsAvailable = true;
                        input.InputFunction = GetInputFunction(modbusValues[idxIntInput + 4]);

                        // Both tests are needed: with m_ExtendedJBusVersion at 0, any non-negative
                        // version would pass the first test, so the second test makes 0 select the
                        // basic list.
                        if (jbusVersion >= this.m_ExtendedJBusVersion && this.m_ExtendedJBusVersion != 0)
                        {
                            // Each input receives its own newly built list, so changing one
                            // input's list does not affect another input.
                            input.AvailableInputFunctions = GetExtendedJBusVersionInputFunctionList();
                        }
                        else
                        {
                            input.AvailableInputFunctions = GetAvailbleInputFunctionList();
                        }

                        input.InputState = GetInputType(modbusValues[idxIntInput + 8]);
                        input.IndexNumber = idxIntInput + 1;
                        content.Inputs.Add(input);
                    }

                    // Internal inputs 5 and 6 are added after inputs 1–4, although their words sit
                    // at the start of the block. Their IndexNumber continues at 5 and 6.
                    for (int idx_int_input = 0; idx_int_input < 2; idx_int_input++)
                    {
                        var input = new CfgInput();
                        input.IsExternal = false;
                        input.IsAvailable = true;
                        input.InputFunction = GetInputFunction(modbusValues[idx_int_input]);

                        if (jbusVersion >= this.m_ExtendedJBusVersion && this.m_ExtendedJBusVersion != 0)
                        {
                            input.AvailableInputFunctions = GetExtendedJBusVersionInputFunctionList();
                        }
                        else
                        {
                            input.AvailableInputFunctions = GetAvailbleInputFunctionList();
                        }

                        input.InputState = GetInputType(modbusValues[idx_int_input + 2]);
                        input.IndexNumber = idx_int_input + 5;
                        content.Inputs.Add(input);
                    }

                    // External inputs become entries 7 to 14 of Inputs but are numbered 1 to 8
                    // again, so IndexNumber alone does not separate internal from external inputs;
                    // IsExternal does.
                    for (int idxExternalInput = 0; idxExternalInput < 8; idxExternalInput++)
                    {
                        var input = new CfgInput();
                        input.IsExternal = true;
                        input.IsAvailable = false;

                        // Option word idx/2 decides availability, so each option word covers two
                        // external inputs. For example, external input 6 (idx 5) depends on word
                        // 2. Unavailable inputs are still decoded and added to the list.
                        input.IsAvailable = inputModuleConfigValues[idxExternalInput / 2] == 0x20 ? true : false;

                        input.InputFunction = GetInputFunction(modbusValues[idxExternalInput + 12]);

                        if (jbusVersion >= this.m_ExtendedJBusVersion && this.m_ExtendedJBusVersion != 0)
                        {
                            input.AvailableInputFunctions = GetExtendedJBusVersionInputFunctionList();
                        }
                        else
                        {
                            input.AvailableInputFunctions = GetAvailbleInputFunctionList();
                        }

                        // The contact types of the external inputs start at word 20, eight words
                        // after their functions.
                        input.InputState = GetInputType(modbusValues[idxExternalInput + 20]);
                        input.IndexNumber = idxExternalInput + 1;
                        content.Inputs.Add(input);

                    }

                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, ErrCode.ERR_MODBUS_READ, String.Format("Unable to read the data for slave {0}", modbusProtocol.SlaveAddress));
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, ErrCode.ERR_MODBUS_READ, String.Format("Unable to read the data for slave {0}", modbusProtocol.SlaveAddress));
            }

            return cmdResult;
        }


        /// <summary>
        /// Decodes a function word. The code 0x17 and any code above 0x18 fall back to NotUsed, so
        /// an unknown code reads as NotUsed and is later written back as 0.
        /// </summary>
        private SwitchInputFunction GetInputFunction(UInt16 regVal)
        {
            switch (regVal)
            {
                case 0x00: return SwitchInputFunction.NotUsed;
                case 0x01: return SwitchInputFunction.AlrmBySubstation;
                case 0x02: return SwitchInputFunction.AlrmAuxBat;
                case 0x03: return SwitchInputFunction.AlrmByGenSet;
                case 0x04: return SwitchInputFunction.AlrmAN4;
                case 0x05: return SwitchInputFunction.AlrmRN4;
                case 0x06: return SwitchInputFunction.AlrmDG1DG2;
                case 0x07: return SwitchInputFunction.AlarmVAux;
                case 0x08: return SwitchInputFunction.ExtSyncCmd;
                case 0x09: return SwitchInputFunction.ATSSwitchingCmd;
                case 0x0A: return SwitchInputFunction.CommandOnS1;
                case 0x0B: return SwitchInputFunction.CommandOnS2;
                case 0x0C: return SwitchInputFunction.MainSourceOn2;
                case 0x0D: return SwitchInputFunction.MainSourceOn1;
                case 0x0E: return SwitchInputFunction.NoPrio;
                case 0x0F: return SwitchInputFunction.Priority1;
                case 0x10: return SwitchInputFunction.Priority2;
                case 0x11: return SwitchInputFunction.Priority3;
                case 0x12: return SwitchInputFunction.Priority4;
                case 0x13: return SwitchInputFunction.CtrlMint;
                case 0x14: return SwitchInputFunction.GenSetInMint;
                case 0x15: return SwitchInputFunction.GenSetOut;
                case 0x16: return SwitchInputFunction.ExtRes;
                case 0x18: return SwitchInputFunction.GenRst;
                default: return SwitchInputFunction.NotUsed;
            }
        }

        /// <summary>
        /// Only 1 means normally closed; 0 and every other value read as normally open.
        /// </summary>
        private InputType GetInputType(UInt16 regval)
        {
            if (regval == 1) return InputType.NormallyClosed;
            else return InputType.NormallyOpen;
        }

        /// <summary>
        /// Builds a new list of 23 selectable functions on every call, without GenRst. The
        /// temporary CfgInput only holds the list while it is filled.
        /// </summary>
        private IList<EnumValue> GetAvailbleInputFunctionList()
        {
            var cfgInput = new CfgInput();

            cfgInput.AvailableInputFunctions = new List<EnumValue>();
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.CommandOnS1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.CommandOnS1.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.CommandOnS2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.CommandOnS2.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlrmRN4, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlrmRN4.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlrmAN4, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlrmAN4.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.MainSourceOn2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.MainSourceOn2.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.MainSourceOn1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.MainSourceOn1.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlrmBySubstation, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlrmBySubstation.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.Priority4, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Priority4.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.NoPrio, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NoPrio.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.NotUsed, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NotUsed.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.Priority1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Priority1.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.Priority2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Priority2.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlarmVAux, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlarmVAux.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.Priority3, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Priority3.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlrmDG1DG2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlrmDG1DG2.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.ExtSyncCmd, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ExtSyncCmd.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.ATSSwitchingCmd, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ATSSwitchingCmd.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlrmByGenSet, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlrmByGenSet.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.AlrmAuxBat, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlrmAuxBat.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.CtrlMint, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.CtrlMint.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.GenSetInMint, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.GenSetInMint.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.GenSetOut, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.GenSetOut.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.ExtRes, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ExtRes.ToString() });

            return cfgInput.AvailableInputFunctions;
        }


        /// <summary>
        /// Starts from a newly built basic list and appends GenRst, giving 24 entries. The basic
        /// lists handed to other inputs are not changed.
        /// </summary>
        private IList<EnumValue> GetExtendedJBusVersionInputFunctionList()
        {
            var cfgInput = new CfgInput();
            cfgInput.AvailableInputFunctions = GetAvailbleInputFunctionList();
            cfgInput.AvailableInputFunctions.Add(new EnumValue { Value = (int)SwitchInputFunction.GenRst, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.GenRst.ToString() });
            return cfgInput.AvailableInputFunctions;
        }

        #endregion

        #region Write overrides
        /// <summary>
        /// Expects Inputs in the read order with at least 14 entries: entries 0–3 are internal
        /// inputs 1–4, 4–5 are internal inputs 5–6, and 6–13 are external inputs 1–8. All 28 words
        /// are written, including those of unavailable external inputs.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] modbusValues = new UInt16[28];
            Rennetix.ProtocolModBus.ProtocolModBus modbusProtocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            CSectionContentInputsATyS _value = value as CSectionContentInputsATyS;

            if (_value != null)
            {
                // When m_IsUnlockRequired is 1, the registers are unlocked first, and the write
                // goes ahead only if that unlock succeeds.
                if (m_IsUnlockRequired == 1)
                {
                    cmdResult = UnlockRegister(s_dev_name, modbusService, _value, protocol);
                }

                // If m_IsUnlockRequired is neither 0 nor 1, cmdResult stays null and the write is
                // skipped.
                if (m_IsUnlockRequired == 0 || (cmdResult != null && cmdResult.Success))
                {
                    // Each loop reverses the matching read loop and fills the same word offsets,
                    // so a read followed by a write keeps every input in its own words.
                    for (int idxIntInput = 0; idxIntInput < 4; idxIntInput++)
                    {
                        modbusValues[idxIntInput + 4] = GetInputFunctionValue(_value.Inputs[idxIntInput].InputFunction);
                        modbusValues[idxIntInput + 8] = GetInputTypeValue(_value.Inputs[idxIntInput].InputState);
                    }

                    for (int idx_int_input = 0; idx_int_input < 2; idx_int_input++)
                    {
                        // Inputs[4] and Inputs[5] fill words 0–3 at the start of the block.
                        modbusValues[idx_int_input + 0] = GetInputFunctionValue(_value.Inputs[idx_int_input + 4].InputFunction);
                        modbusValues[idx_int_input + 2] = GetInputTypeValue(_value.Inputs[idx_int_input + 4].InputState);
                    }

                    for (int idxExternalInput = 0; idxExternalInput < 8; idxExternalInput++)
                    {
                        modbusValues[idxExternalInput + 12] = GetInputFunctionValue(_value.Inputs[idxExternalInput + 6].InputFunction);
                        modbusValues[idxExternalInput + 20] = GetInputTypeValue(_value.Inputs[idxExternalInput + 6].InputState);
                    }

                    // A single write sends all 28 words starting at m_Address.
                    cmdResult = modbusProtocol.Write(s_dev_name, modbusService, this.m_Address, modbusValues);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, ErrCode.ERR_MODBUS_READ, String.Format("Unable to read the data for slave {0}", modbusProtocol.SlaveAddress));
                }

                // Every unsuccessful path, including a failed unlock, ends as ERR_MODBUS_WRITE;
                // only a successful write reaches SaveRegister.
                if (cmdResult != null && cmdResult.Success)
                {
                    cmdResult = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, service.ServiceName, ErrCode.ERR_MODBUS_WRITE);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, ErrCode.ERR_MODBUS_WRITE);
            }

            return cmdResult;

        }

        /// <summary>
        /// Reverses GetInputFunction. The code 0x17 is never produced, and any enum value not
        /// listed is written as 0x00, the NotUsed code.
        /// </summary>
        private UInt16 GetInputFunctionValue(SwitchInputFunction inputFunction)
        {
            switch (inputFunction)
            {
                case SwitchInputFunction.NotUsed: return 0x00;
                case SwitchInputFunction.AlrmBySubstation: return 0x01;
                case SwitchInputFunction.AlrmAuxBat: return 0x02;
                case SwitchInputFunction.AlrmByGenSet: return 0x03;
                case SwitchInputFunction.AlrmAN4: return 0x04;
                case SwitchInputFunction.AlrmRN4: return 0x05;
                case SwitchInputFunction.AlrmDG1DG2: return 0x06;
                case SwitchInputFunction.AlarmVAux: return 0x07;
                case SwitchInputFunction.ExtSyncCmd: return 0x08;
                case SwitchInputFunction.ATSSwitchingCmd: return 0x09;
                case SwitchInputFunction.CommandOnS1: return 0x0A;
                case SwitchInputFunction.CommandOnS2: return 0x0B;
                case SwitchInputFunction.MainSourceOn2: return 0x0C;
                case SwitchInputFunction.MainSourceOn1: return 0x0D;
                case SwitchInputFunction.NoPrio: return 0x0E;
                case SwitchInputFunction.Priority1: return 0x0F;
                case SwitchInputFunction.Priority2: return 0x10;
                case SwitchInputFunction.Priority3: return 0x11;
                case SwitchInputFunction.Priority4: return 0x12;
                case SwitchInputFunction.CtrlMint: return 0x13;
                case SwitchInputFunction.GenSetInMint: return 0x14;
                case SwitchInputFunction.GenSetOut: return 0x15;
                case SwitchInputFunction.ExtRes: return 0x16;
                case SwitchInputFunction.GenRst: return 0x18;
                default: return 0x00;
            }
        }

        /// <summary>
        /// NormallyClosed is written as 1 and every other type as 0, matching how GetInputType
        /// reads them back.
        /// </summary>
        private UInt16 GetInputTypeValue(InputType type)
        {
            if (type == InputType.NormallyClosed) return 1;
            else return 0;
        }
        #endregion
    }
}
