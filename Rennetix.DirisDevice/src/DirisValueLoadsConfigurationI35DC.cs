/*
 * Reads and writes the load definitions of a Modbus device. These are a current-transformer block
 * of three words per load at m_Address and a 40-word definition block per load starting at
 * m_LoadDefAddress. ReadServiceForced reads the network type and the JBUS version, then the CT
 * block, then each load block through GetLoadValue, storing everything in the shared
 * CSectionContentLoadDefinitionB30. WriteServiceForced unlocks once and writes and saves the CT
 * block. It then fills, writes and saves each load block through SetLoadValue. Both load methods
 * share one layout: word 0 enabled, 5 nominal current, 6 nature, 7 usage, 8 to 23 name, 24 to 39
 * custom usage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Variant of the base loads service with its own register layout and no cached update.
    /// </summary>
    public class DirisValueLoadsConfigurationI35DC : DirisValueLoadsConfigurationB30
    {
        public DirisValueLoadsConfigurationI35DC(XElement xml_node_param) : base(xml_node_param) { }
        /// <summary>
        /// Empty override: nothing is refreshed here, and the base version is not called.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {

        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {            
            ICmdResult ret = null;
            ushort[] regs;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            CSectionContentLoadDefinitionB30 loadData = (CSectionContentLoadDefinitionB30)m_serviceValue;
            // The network type is the low byte of this word and is copied onto every CT and load
            // that is read.
            regs = protocolModBus.ReadOperation((ushort)eFixedJBusAddress.TransformersRatioNetwork, 1);
            if (regs != null)
            {
                NetworkB30Type network_type = (NetworkB30Type)(byte)regs[0];
                // The version word is passed to GetLoadValue. This read and the CT read below each
                // return READ_KO on failure, before the service value is changed.
                regs = protocolModBus.ReadOperation((ushort)JBUS_VERSION_ADDRESS, 1);
                if (regs != null)
                {
                    ushort jbusVersion = regs[0];
                    regs = protocolModBus.ReadOperation(m_Address, m_Length);
                    if (regs != null)
                    {
                        CCTDefinition ctDef;
                        List<CCTDefinition> ctValues = new List<CCTDefinition>();
                        // Each CT takes three words: rating, direction (0 is Northbound, anything
                        // else Southbound) and a third word that is not read. CTNumber is
                        // one-based, so i = 6 gives CT 3.
                        for (int i = 0; i < m_NumberOfLoads * 3; i += 3)
                        {
                            ctDef = new CCTDefinition();
                            ctDef.CTNumber = i / 3 + 1;
                            ctDef.CurrentRating = regs[i];
                            ctDef.Direction = regs[i + 1] == 0 ? CTDirection.Northbound : CTDirection.Southbound;
                            ctDef.NetworkType = network_type;
                            ctValues.Add(ctDef);
                        }
                        loadData.CTValues = ctValues;
                        List<CLoadDefinition> loadsvalue = new List<CLoadDefinition>();
                        ushort loaddefaddress = m_LoadDefAddress;
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            // A failed block read is not treated as an error: GetLoadValue then
                            // returns a default definition and the loop goes on.
                            regs = protocolModBus.ReadOperation(loaddefaddress, m_LoadDefLength);
                            CLoadDefinition load = GetLoadValue(regs, network_type, jbusVersion, "");
                            loadsvalue.Add(load);
                            // Blocks are 40 words apart, so the load at index 2 is read at
                            // m_LoadDefAddress + 80.
                            loaddefaddress += 40;
                        }
                        loadData.LoadValues = loadsvalue;
                        ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        ret = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdRetCode.READ_KO, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    ret = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdRetCode.READ_KO, string.Format("Unable to read the data"));
                }
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdRetCode.READ_KO, string.Format("Unable to read the data"));
            }
            
            return ret;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service,
                                         CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] regs;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbusCfg = service as Rennetix.ProtocolModBus.ServiceModBusCfg;
            CSectionContentLoadDefinitionB30 load = value as CSectionContentLoadDefinitionB30;

            if (load != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success == true)
                {
                    List<CCTDefinition> ctList = new List<CCTDefinition>();
                    ctList = load.CTValues;

                    // Every third word (index 3i + 2) is left at 0. The buffer needs at least 3 *
                    // m_NumberOfLoads words.
                    regs = new ushort[m_Length];
                    for (int i = 0; i < m_NumberOfLoads; i++)
                    {
                        // CTs are matched by CTNumber rather than by list position. A CT missing
                        // from the list is written with rating 16 and direction 0.
                        CCTDefinition currentCt = ctList.Where(x => x.CTNumber - 1 == i).FirstOrDefault();
                        if (currentCt != null)
                        {
                            regs[3 * i + 0] = (ushort)currentCt.CurrentRating;
                            regs[3 * i + 1] = (ushort)(currentCt.Direction == CTDirection.Northbound ? 0 : 1);
                        }
                        else
                        {
                            regs[3 * i + 0] = (ushort)16;
                            regs[3 * i + 1] = (ushort)0;
                        }
                    }

                    // The load blocks below are written even if the CT write or save fails. The
                    // final result is the first failure, or the last load's result if none fails.
                    ICmdResult firstFailure = null;
                    cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_Address, regs);
                    if (cmdResult != null && cmdResult.Success == true)
                    {
                        cmdResult = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                    }
                    if (cmdResult == null || cmdResult.Success != true)
                    {
                        firstFailure = cmdResult ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, (int)eCmdRetCode.WRITE_OTHER_NOK);
                    }

                    // One buffer serves all loads. SetLoadValue never sets words 1 to 4, so they
                    // stay 0.
                    regs = new ushort[m_LoadDefLength];
                    for (int i = 0; i < m_NumberOfLoads; i++)
                    {
                        // The version is reread before each load and passed to SetLoadValue.
                        ushort[] jbusVersionRegs = protocolModBus.ReadOperation((ushort)JBUS_VERSION_ADDRESS, 1);
                        if (jbusVersionRegs != null)
                        {
                            ushort jbusVersion = jbusVersionRegs[0];
                            // ElementAt throws if LoadValues holds fewer than m_NumberOfLoads
                            // entries.
                            CLoadDefinition currentLoad = load.LoadValues.ElementAt(i);
                            if (currentLoad != null)
                            {
                                SetLoadValue(regs, currentLoad, jbusVersion, (ushort)i, s_dev_name, protocolModBus, serviceModbusCfg);
                            }
                            // Uses the same addressing as the read: index i is at m_LoadDefAddress
                            // + 40 * i.
                            ushort loaddefaddress = (ushort)(m_LoadDefAddress + 40 * i);
                            cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, loaddefaddress, regs);
                            if (cmdResult != null && cmdResult.Success == true)
                            {
                                // Each load block is saved right after its own write.
                                cmdResult = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                            }
                            if (firstFailure == null && (cmdResult == null || cmdResult.Success != true))
                            {
                                firstFailure = cmdResult ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, (int)eCmdRetCode.WRITE_OTHER_NOK);
                            }
                        }
                    }
                    if (firstFailure != null)
                    {
                        cmdResult = firstFailure;
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, (int)eCmdRetCode.WRITE_OTHER_NOK);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, (int)eCmdRetCode.WRITE_OTHER_NOK);
            }
            return cmdResult;
        }

        /// <summary>
        /// The version and name32Byte arguments are not used here, and neither are words 1 to 4.
        /// The array must hold at least 40 words; a null array gives a default definition.
        /// </summary>
        protected override CLoadDefinition GetLoadValue(ushort[] regs, NetworkB30Type network, ushort jbusVersion, string name32Byte)
        {
            CLoadDefinition loadValue = new CLoadDefinition();
            if (regs != null)
            {
                // Only the value 1 means enabled.
                loadValue.IsEnabled = regs[0] == 1 ? true : false;
                loadValue.NominalCurrent = regs[5];

                loadValue.Nature = regs[6];
                loadValue.Usage = regs[7];
                ushort[] loadname = new ushort[16];
                Array.Copy(regs, 8, loadname, 0, 16);
                // Name and custom usage take 16 words each and are decoded with the reversed-word
                // helper that SetLoadValue mirrors.
                loadValue.LoadName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(loadname);
                ushort[] customUsage = new ushort[16];
                Array.Copy(regs, 24, customUsage, 0, 16);
                loadValue.CustomUsage = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(customUsage);
                loadValue.NetworkType = network;
            }
            return loadValue;
        }

        #region Write
        /// <summary>
        /// Fills only words 0 and 5 to 39 of the given buffer and sends nothing itself. The
        /// version, index, device name, protocol and configuration arguments are not used.
        /// </summary>
        protected override void SetLoadValue(ushort[] writeValuesRegs, CLoadDefinition load, ushort jbusVersion,
                                     ushort loadIndex, string s_dev_name, Rennetix.ProtocolModBus.ProtocolModBus protocolModBus, Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbusCfg)
        {
            // Enabled writes 1 and disabled writes 0, matching the read, which treats only 1 as
            // enabled.
            writeValuesRegs[0] = (ushort)(load.IsEnabled ? 1 : 0);
            writeValuesRegs[5] = (ushort)load.NominalCurrent;
            writeValuesRegs[6] = (ushort)load.Nature;
            writeValuesRegs[7] = (ushort)load.Usage;
            // Each text is encoded into exactly 16 words, since the copies below read indexes 0 to
            // 15.
            ushort[] loadName = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName, 16);
            writeValuesRegs[8] = loadName[0];
            writeValuesRegs[9] = loadName[1];
            writeValuesRegs[10] = loadName[2];
            writeValuesRegs[11] = loadName[3];
            writeValuesRegs[12] = loadName[4];
            writeValuesRegs[13] = loadName[5];
            writeValuesRegs[14] = loadName[6];
            writeValuesRegs[15] = loadName[7];
            writeValuesRegs[16] = loadName[8];
            writeValuesRegs[17] = loadName[9];
            writeValuesRegs[18] = loadName[10];
            writeValuesRegs[19] = loadName[11];
            writeValuesRegs[20] = loadName[12];
            writeValuesRegs[21] = loadName[13];
            writeValuesRegs[22] = loadName[14];
            writeValuesRegs[23] = loadName[15];
            ushort[] customUsage = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.CustomUsage, 16);
            writeValuesRegs[24] = customUsage[0];
            writeValuesRegs[25] = customUsage[1];
            writeValuesRegs[26] = customUsage[2];
            writeValuesRegs[27] = customUsage[3];
            writeValuesRegs[28] = customUsage[4];
            writeValuesRegs[29] = customUsage[5];
            writeValuesRegs[30] = customUsage[6];
            writeValuesRegs[31] = customUsage[7];
            writeValuesRegs[32] = customUsage[8];
            writeValuesRegs[33] = customUsage[9];
            writeValuesRegs[34] = customUsage[10];
            writeValuesRegs[35] = customUsage[11];
            writeValuesRegs[36] = customUsage[12];
            writeValuesRegs[37] = customUsage[13];
            writeValuesRegs[38] = customUsage[14];
            writeValuesRegs[39] = customUsage[15];
        }
        #endregion
    }

}
