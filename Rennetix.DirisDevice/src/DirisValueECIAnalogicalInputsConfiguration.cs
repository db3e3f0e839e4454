/*
 * Reads and writes an ECI module's analogical inputs. Each input is a 24-register record: five
 * name words, then mode, unit, integration time and synchro type, then five X/Y points of three
 * words each (X in one word, Y in two). ReadServiceForced reads the whole block into m_protoValue,
 * and ReadForced slices it into 24-word records that fill CSectionContentAnalogicalInputsECI.
 * WriteServiceForced unlocks, writes each input at m_Address plus index times 24, stops at the
 * first failure, and saves only if every write succeeded.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Analogical inputs configuration of an ECI module
    /// </summary>
    public class DirisValueECIAnalogicalInputsConfiguration : DirisValueECIConfiguration
    {
        #region CONSTRUCTION
        /// <summary>
        /// Construct object with given XML Node (collection)
        /// </summary>
        public DirisValueECIAnalogicalInputsConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Instanciate empty value and service
            m_protoValue = new ModBusValueList();

            // Instanciate service part
            m_serviceValue = new CSectionContentAnalogicalInputsECI();
        }

        /// <summary>
        /// The record size is 5 name words plus 4 settings plus 5 points of 3 words: 5 + 4 + 15 =
        /// 24.
        /// </summary>
        private const ushort WORDSIZEOFANALOGICINPUTS = 24;

        #endregion // CONSTRUCTION

        #region PUBLIC METHODS
        /// <summary>
        /// Read the analogical inputs configuration
        /// Read forced even if the protocol is not connected
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdRes;
            ushort[] tmp_proto;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            ModBusValueList ModBusValueToRead = m_protoValue as ModBusValueList;
            // A fresh list each read ensures ReadForced parses only the block just read.
            ModBusValueToRead.ValueAsRegisters = new List<ushort[]>();
            

            // The whole area is read at once. If m_Length is not a multiple of 24, the last
            // partial record makes the parser index past the array and throw.
            tmp_proto = protocolModBus.ReadOperation(m_Address, m_Length);

            if (tmp_proto != null)
            {
                ModBusValueToRead.ValueAsRegisters.Add(tmp_proto);
                // ReadForced parses the block that was just stored in m_protoValue.
                cmdRes = ReadForced(s_dev_name, Cfg, protocolModBus);
            }
            else
            {
                cmdRes = new CmdResult(s_dev_name, Cfg.ServiceName, (int)AekResults.R_ERROR_MISC, string.Format("Unable to read the data"));
            }

            return cmdRes;
        }

        /// <summary>
        /// Nothing to update
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        #endregion PUBLIC METHODS

        #region PRIVATE METHODS
        /// <summary>
        /// Fills the service value from the registers read
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="Cfg"></param>
        /// <param name="protocolModBus"></param>
        /// <returns></returns>
        private ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ICmdResult cmdResult;
            CSectionContentAnalogicalInputsECI tmpService = m_serviceValue as CSectionContentAnalogicalInputsECI;
            ModBusValueList tmpProto = m_protoValue as ModBusValueList;

            // The inputs list is rebuilt, so inputs from an earlier read are discarded.
            tmpService.AnaLogicInputs = new List<CSectionContentAnalogicalInputECI>();
            CSectionContentAnalogicalInputECI analInput;
            CAnalogicalInputPointECI InOutPoint;
            if (tmpProto.ValueAsRegisters != null)
            {
                foreach (ushort[] analInputWordsArray in tmpProto.ValueAsRegisters)
                {
                    // The parser steps one record at a time. Example: 48 registers give records at
                    // offsets 0 and 24.
                    for (int c = 0; c < analInputWordsArray.Count(); c += WORDSIZEOFANALOGICINPUTS)
                    {
                        analInput = new CSectionContentAnalogicalInputECI();
                        analInput.XYPoints = new List<CAnalogicalInputPointECI>();

                        ushort[] nameWords = new ushort[5];
                        // The name occupies words c to c+4 of the record.
                        Array.Copy(analInputWordsArray, c, nameWords, 0, 5);
                        analInput.Name = DirisValueCommonUtilityFunctions.GetStringFromFiveWordsValue(nameWords);
                        analInput.Mode = (AnalogicalMode)analInputWordsArray[c + 5];
                        analInput.Unit = (AnalogicalUnit)analInputWordsArray[c + 6];
                        analInput.IntegrationTime = analInputWordsArray[c + 7];
                        analInput.SynchroType = (AnalogicalSynchroType)analInputWordsArray[c + 8];
                        // Index takes the values 1, 4, 7, 10 and 13, giving five points. The first
                        // point uses X at c+9 and Y at c+10 and c+11; the last uses X at c+21 and
                        // Y at c+22 and c+23, which ends the record.
                        for (int index = 1; index <= 15; index += 3)
                        {
                            InOutPoint = new CAnalogicalInputPointECI();
                            InOutPoint.XValue = analInputWordsArray[c + 8 + index];
                            // Y is combined from two registers and its DoubleValue is truncated to
                            // int by the cast.
                            InOutPoint.YValue = (int)new TwoWordsModBusValue(analInputWordsArray[c + 8 + index + 1], analInputWordsArray[c + 8 + index + 2]).DoubleValue;
                            analInput.XYPoints.Add(InOutPoint);
                        }

                        tmpService.AnaLogicInputs.Add(analInput);
                    }
                }
            }

            // Once reached, the result is always OK, even when no records were parsed.
            cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            return cmdResult;
        }

        /// <summary>
        /// Writes the analogical inputs configuration, one input after the other, then saves it
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusService = service as ServiceModBusCfg;
            CSectionContentAnalogicalInputsECI tmpService = value as CSectionContentAnalogicalInputsECI;

            if (tmpService != null)
            {
                ushort[] wordsValue;
                ushort[] wordsToTransmit;
                // This stays 0 throughout, so every offset below is relative to the start of
                // wordsToTransmit.
                int numRegistersPerAnalogicalInput = 0;

                cmdRes = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdRes != null && cmdRes.Success)
                {
                    int objectOrderIndex = 0;
                    foreach (CSectionContentAnalogicalInputECI analInputObject in tmpService.AnaLogicInputs)
                    {
                        numRegistersPerAnalogicalInput = 0;
                        // A new zeroed buffer is made for each input; slots that are not filled
                        // are sent as 0.
                        wordsToTransmit = new ushort[WORDSIZEOFANALOGICINPUTS];

                        // Name 
                        wordsValue = DirisValueCommonUtilityFunctions.GetFiveWordsValueFromString(analInputObject.Name);
                        for (int nameIndex = 0; nameIndex < 5; nameIndex++)
                        {
                            // Name words fill slots 0 to 4, matching the read layout.
                            wordsToTransmit[numRegistersPerAnalogicalInput * WORDSIZEOFANALOGICINPUTS + nameIndex] = wordsValue[nameIndex];
                        }

                        // Mode
                        wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 5] = (ushort)analInputObject.Mode;

                        // Unit                        
                        wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 6] = (ushort)analInputObject.Unit;

                        // Integration time
                        wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 7] = (ushort)analInputObject.IntegrationTime;

                        // Synchro Type
                        wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 8] = (ushort)analInputObject.SynchroType;

                        // Analog input as 5 XY poits                        
                        // Offset by 8 (XY points follow the synchro type)
                        int analInputXYPointsIndex = 1;
                        // Each point fills three slots starting at 9. More than five points run
                        // past the 24-word buffer and throw IndexOutOfRangeException; fewer leave
                        // trailing zeros.
                        foreach (CAnalogicalInputPointECI xy in analInputObject.XYPoints)
                        {
                            wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 8 + analInputXYPointsIndex++] = (ushort)xy.XValue;
                            // Y is split into two words, the counterpart of the two-word value
                            // decoded on read.
                            wordsValue = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(xy.YValue);
                            wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 8 + analInputXYPointsIndex++] = wordsValue[0];
                            wordsToTransmit[(numRegistersPerAnalogicalInput) * WORDSIZEOFANALOGICINPUTS + 8 + analInputXYPointsIndex++] = wordsValue[1];
                        }
                        // Input n goes to m_Address + n × 24. Example: the third input (n = 2) is
                        // written at m_Address + 48. The ushort cast wraps if the sum exceeds
                        // 65535.
                        cmdRes = protocolModBus.Write(s_dev_name, modBusService, (ushort)(this.m_Address + objectOrderIndex * WORDSIZEOFANALOGICINPUTS), wordsToTransmit);
                        // Inputs written before the failure stay on the device, but the save below
                        // is skipped.
                        if (cmdRes == null || !cmdRes.Success)
                        {
                            break;
                        }

                        // The index advances only after a successful write, so it always matches
                        // the input being written.
                        objectOrderIndex++;

                    } // FOR analInput
                }

                // The loop stops at the first failed write, so the save step runs only when every
                // input was written.
                if (cmdRes != null && cmdRes.Success)
                {
                    // With an empty inputs list the loop never runs and cmdRes still holds the
                    // unlock result, so the save still executes.
                    cmdRes = SaveRegister(s_dev_name, modBusService, value, protocol);
                }
            }
            else
            {
                // Reached when the value is not a CSectionContentAnalogicalInputsECI; nothing is
                // unlocked or written.
                cmdRes = new CmdResult(s_dev_name, service.ServiceName, (int)AekResults.R_ERROR_PARAMETERSNB, string.Format("Service {0} not supported by type {1}.", service.ServiceName, this.GetType().Name));
            }
            return cmdRes;
        }

        #endregion PRIVATE METHODS

    }
}
