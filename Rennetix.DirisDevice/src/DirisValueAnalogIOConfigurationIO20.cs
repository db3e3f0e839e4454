/*
 * Reads and writes a device's analog input configuration over ModBus, using one register block per
 * input. ReadServiceForced reads m_NumberofInputs blocks of m_Length words, each at m_Address plus
 * its index times m_InputOffset. It decodes type, unit, custom unit text, seven two-word curve
 * values, curve type and name into CfgAnalogIO20Input objects in the shared CSectionContentIOIO10,
 * and leaves outputs as an empty list. WriteServiceForced encodes the same layout and, for each
 * input, unlocks, writes and then saves, placing the block by the input's SequenceNumber.
 * GetCurveType and SetAnalogCurveType convert the curve-type word in both directions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogIOConfigurationIO20 : DirisValueIOConfigurationB30
    {
        public DirisValueAnalogIOConfigurationIO20(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // ReadServiceForced casts m_serviceValue to CSectionContentIOIO10, so it must keep
            // this type.
            m_serviceValue = new CSectionContentIOIO10();
        }

        /// <summary>
        /// Rebuilds InputsList from scratch. The first failed read stops the loop and returns
        /// CMD_UNKNOWN_ERROR, keeping the inputs read so far in the list.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            // Init inputs on reading
            UInt16[] uiData;
            bool bHasErrorRead = false;
            // Protocol must be a ProtocolModBus; otherwise protocol is null and the first read
            // throws NullReferenceException.
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentIOIO10 cfg = m_serviceValue as CSectionContentIOIO10;

            // Calculation of the addresses to read Inputs
            UInt16 uiRegAddress = m_Address;
			
			cfg.InputsList = new List<CfgInputOutputBase>();

            // When m_NumberofInputs is 0, no block is read and an empty, successful result is
            // returned.
            int i_nb_inputs = (int)m_NumberofInputs;

            for (int i = 0; i < i_nb_inputs; i++)
            {
                // Computed from the index on each pass, so input i (from 0) sits at m_Address + i
                // × m_InputOffset; with offset 60, the third input is read at m_Address + 120.
                uiRegAddress = (UInt16)(m_Address + i * m_InputOffset);
                // The decoding below indexes words 0 to 48, so m_Length must be at least 49.
                uiData = protocol.ReadOperation(uiRegAddress, m_Length);
                if (uiData != null)
                {
                    // Init param for input
                    CfgAnalogIO20Input analogInput = new CfgAnalogIO20Input();
                    
                    // Index and SequenceNumber are one-based; WriteServiceForced subtracts one
                    // from SequenceNumber to find the block address.
                    analogInput.Index = i + 1;

                    analogInput.SequenceNumber = i + 1;
                    analogInput.AnalogType = GetIOType(uiData[0]);
                    analogInput.AnalogInputUnit = GetAnalogInputUnit(uiData[1]);
                    UInt16[] uiCustomUnit = new UInt16[16];
                    // Words 2 to 17 hold the custom unit text as 16 words in the reverse-word
                    // form.
                    Array.Copy(uiData, 2, uiCustomUnit, 0, 16);
                    analogInput.CustomUnit = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(uiCustomUnit);
                    // Words 18 to 31 hold seven two-word values. Each is read through DoubleValue
                    // and cast to Int32, dropping any fraction, so 12.9 becomes 12.
                    analogInput.XOneValue = (Int32)new TwoWordsModBusValue(uiData[18], uiData[19]).DoubleValue;
                    analogInput.YOneValue = (Int32)new TwoWordsModBusValue(uiData[20], uiData[21]).DoubleValue;
                    analogInput.XTwoValue = (Int32)new TwoWordsModBusValue(uiData[22], uiData[23]).DoubleValue;
                    analogInput.YTwoValue = (Int32)new TwoWordsModBusValue(uiData[24], uiData[25]).DoubleValue;
                    analogInput.AQuadratic = (Int32)new TwoWordsModBusValue(uiData[26], uiData[27]).DoubleValue;
                    analogInput.BQuadratic = (Int32)new TwoWordsModBusValue(uiData[28], uiData[29]).DoubleValue;
                    analogInput.CQuadratic = (Int32)new TwoWordsModBusValue(uiData[30], uiData[31]).DoubleValue;
                    // Word 32 selects the curve fitting, and words 33 to 48 hold the name.
                    analogInput.CurveType = GetCurveType(uiData[32]);
                    UInt16[] uiName = new UInt16[16];
                    Array.Copy(uiData, 33, uiName, 0, 16);
                    analogInput.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(uiName);
                   
                    cfg.InputsList.Add(analogInput);
                }
                else
                {
                    bHasErrorRead = true;
                    break;
                }
            }

            // Set param for outputs
            cfg.OutputsList = new List<CfgInputOutputBase>();            

            if (bHasErrorRead == false)
            {
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, ECmdStatus.CMD_UNKNOWN_ERROR, String.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to aXh2, aXh2_bXh_c and bXh_c; any other value falls back to aXh2.
        /// </summary>
        protected virtual AnalogicalCurveFittingType GetCurveType(UInt16 value)
        {
            AnalogicalCurveFittingType type = AnalogicalCurveFittingType.aXh2;
            switch (value)
            {
                case 0:
                    type = AnalogicalCurveFittingType.aXh2;
                    break;
                case 1:
                    type = AnalogicalCurveFittingType.aXh2_bXh_c;
                    break;
                case 2:
                    type = AnalogicalCurveFittingType.bXh_c;
                    break;
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// Writes each input's block in list order, stopping after the input whose SequenceNumber
        /// reaches m_NumberofInputs. The returned result belongs to the last input processed, and a
        /// null or empty InputsList returns null.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult iCmdRes = null;

            ProtocolModBus.ProtocolModBus pMB = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg tmpCfg = service as ServiceModBusCfg;

            // Writing process by block for DirisA10/A20
            // 1) Read the register to unlock it
            // 2) Set value of register
            // 3) Write in registers
            // 4) Save memory if write success
            CSectionContentIOIO10 serviceValue = value as CSectionContentIOIO10;
            if (serviceValue != null)
            {
                // configured Inputs writing
                IList<CfgInputOutputBase> inputsConfigured = serviceValue.InputsList;
                if (inputsConfigured != null)
                {
                    UInt16[] uiData;
                    UInt16[] uiCnvData;
                    // The foreach casts each element to CfgAnalogIO20Input, so an element of any
                    // other type throws InvalidCastException.
                    foreach (CfgAnalogIO20Input input in inputsConfigured)
                    {
                        iCmdRes = UnlockRegister(s_dev_name, service, value, protocol);
                        if (iCmdRes != null && iCmdRes.Success)
                        {
                            // A fresh buffer is made per input. It must hold at least 49 words,
                            // and any words past 48 are written as zeros.
                            uiData = new UInt16[m_Length];
                            uiData[0] = SetAnalogType(input.AnalogType);
                            uiData[1] = SetAnalogUnit(input.AnalogInputUnit);
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.CustomUnit, 16);
                            uiData[2] = uiCnvData[0];
                            uiData[3] = uiCnvData[1];
                            uiData[4] = uiCnvData[2];
                            uiData[5] = uiCnvData[3];
                            uiData[6] = uiCnvData[4];
                            uiData[7] = uiCnvData[5];
                            uiData[8] = uiCnvData[6];
                            uiData[9] = uiCnvData[7];
                            uiData[10] = uiCnvData[8];
                            uiData[11] = uiCnvData[9];
                            uiData[12] = uiCnvData[10];
                            uiData[13] = uiCnvData[11];
                            uiData[14] = uiCnvData[12];
                            uiData[15] = uiCnvData[13];
                            uiData[16] = uiCnvData[14];
                            uiData[17] = uiCnvData[15];
                            // The seven values are split back into two-word pairs at words 18 to
                            // 31, the positions the read decodes.
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.XOneValue);
                            uiData[18] = uiCnvData[0];
                            uiData[19] = uiCnvData[1];
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.YOneValue);
                            uiData[20] = uiCnvData[0];
                            uiData[21] = uiCnvData[1];
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.XTwoValue);
                            uiData[22] = uiCnvData[0];
                            uiData[23] = uiCnvData[1];
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.YTwoValue);
                            uiData[24] = uiCnvData[0];
                            uiData[25] = uiCnvData[1];
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.AQuadratic);
                            uiData[26] = uiCnvData[0];
                            uiData[27] = uiCnvData[1];
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.BQuadratic);
                            uiData[28] = uiCnvData[0];
                            uiData[29] = uiCnvData[1];
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(input.CQuadratic);
                            uiData[30] = uiCnvData[0];
                            uiData[31] = uiCnvData[1];
                            uiData[32] = SetAnalogCurveType(input.CurveType);
                            uiCnvData = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(input.Name, 16);
                            uiData[33] = uiCnvData[0];
                            uiData[34] = uiCnvData[1];
                            uiData[35] = uiCnvData[2];
                            uiData[36] = uiCnvData[3];
                            uiData[37] = uiCnvData[4];
                            uiData[38] = uiCnvData[5];
                            uiData[39] = uiCnvData[6];
                            uiData[40] = uiCnvData[7];
                            uiData[41] = uiCnvData[8];
                            uiData[42] = uiCnvData[9];
                            uiData[43] = uiCnvData[10];
                            uiData[44] = uiCnvData[11];
                            uiData[45] = uiCnvData[12];
                            uiData[46] = uiCnvData[13];
                            uiData[47] = uiCnvData[14];
                            uiData[48] = uiCnvData[15];

                            // The address follows SequenceNumber, not list position: an input with
                            // SequenceNumber 3 goes to m_Address + 2 × m_InputOffset wherever it
                            // sits in the list.
                            iCmdRes = pMB.Write(s_dev_name, tmpCfg,
                                (UInt16)(m_Address + (input.SequenceNumber - 1) * m_InputOffset), uiData);

                            // Memory is saved only after a successful write, and the save result
                            // replaces the write result.
                            if (iCmdRes != null && iCmdRes.Success)
                            {
                                iCmdRes = SaveRegister(s_dev_name, service, value, protocol);
                            }
                        }

                        // The loop stops once SequenceNumber reaches m_NumberofInputs.
                        if (input.SequenceNumber >= m_NumberofInputs)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                iCmdRes = new CmdResult(s_dev_name, tmpCfg.ServiceName, ECmdStatus.CMD_WRONG_VALUE);
            }

            return iCmdRes;
        }

        /// <summary>
        /// Inverse of GetCurveType; an unknown type writes 0, the same as aXh2.
        /// </summary>
        protected virtual UInt16 SetAnalogCurveType(AnalogicalCurveFittingType type)
        {
            UInt16 value = 0;
            switch (type)
            {
                case AnalogicalCurveFittingType.aXh2:
                    value = 0;
                    break;
                case AnalogicalCurveFittingType.aXh2_bXh_c:
                    value = 1;
                    break;
                case AnalogicalCurveFittingType.bXh_c:
                    value = 2;
                    break;
                default:
                    break;
            }

            return value;
        }
    }
}
