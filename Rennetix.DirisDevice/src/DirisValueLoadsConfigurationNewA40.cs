/*
 * Reads and writes a device's load-definition configuration over Modbus, working on one shared
 * CSectionContentLoadDefinitionB30 held in m_serviceValue. ReadServiceForced reads the network
 * type, checks the version register, reads the CT rating/direction block and the computed-CT block
 * into three CCTDefinition objects, then reads one 32-register block per load. GetLoadValue
 * decodes each block, and GetCTUsed derives the CT usage from the load type. WriteServiceForced
 * first unlocks the registers. It then either writes the CT block and every load block (encoded by
 * SetLoadValue), saving after each successful write, or, when IsApplyComputed is set, writes one
 * command register and saves.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace Rennetix.DirisDevice
{
    public class DirisValueLoadsConfigurationNewA40 : DirisValueLoadsConfigurationB30
    {
        protected const string LoadTypeStr = "LoadType_";
        public DirisValueLoadsConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The value object is created once here, and ReadServiceForced fills it in place
            // through its cVal cast, so each read replaces the CT and load lists of this same
            // instance.
            m_serviceValue = new CSectionContentLoadDefinitionB30();
        }

        /// <summary>
        /// Empty override: the base update logic does not run, and the value changes only when
        /// ReadServiceForced assigns its lists.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            
        }

        /// <summary>
        /// Stops at the first failed read among network type, version and the two CT blocks,
        /// returning error -4. Per-load reads are not checked here, since GetLoadValue returns an
        /// unfilled load for a null block.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult r_ret = null;
            ushort[] regs;
            ushort[] regsCt;
            Rennetix.ProtocolModBus.ProtocolModBus protocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            CSectionContentLoadDefinitionB30 cVal = m_serviceValue as CSectionContentLoadDefinitionB30;
            // Register 12288 supplies the network type that is copied onto every CT and every
            // load.
            regs = protocol.ReadOperation(12288, 1);
            if (regs != null)
            {
                NetworkB30Type network = (NetworkB30Type)regs[0];
                // This read acts as a gate: if it returns null the method reports -4 before any
                // configuration block is read.
                regs = protocol.ReadOperation(JBUS_VERSION_ADDRESS, 1);
                if (regs != null)
                {
                    ushort JBUSVersion = regs[0];
                    regs = protocol.ReadOperation(m_Address, m_Length);
                    // The computed-CT block is read right after the main block, and both must be
                    // non-null before any decoding starts.
                    regsCt = protocol.ReadOperation(m_ComputedCTAddress, m_ComputedCTLength);
                    if (regs != null && regsCt != null)
                    {
                        CCTDefinition ctDef;
                        const ushort CT_LELEMENT_COUNT2 = 2;
                        const ushort CT_LELEMENT_COUNT = 3;
                        List<CCTDefinition> ctValues = new List<CCTDefinition>();
                        List<string> CTPrimaryComputedList = new List<string>();
                        // Stride 3 over 9 words: i = 0, 3, 6 gives CT numbers 1, 2, 3, ratings
                        // from regs[0], regs[3], regs[6] and directions from regs[1], regs[4],
                        // regs[7]. A direction word of 0 means DIRECT and any other value
                        // INDIRECT. The third word of each triple is not read.
                        for (int i = 0; i < CT_LELEMENT_COUNT * CT_LELEMENT_COUNT; i += CT_LELEMENT_COUNT)
                        {
                            ctDef = new CCTDefinition();
                            ctDef.CTNumber = (i / CT_LELEMENT_COUNT) + 1;
                            ctDef.CurrentRating = regs[i];
                            ctDef.Direction = regs[i + 1] == 0 ? CTDirection.DIRECT : CTDirection.INDIRECT;
                            ctDef.NetworkType = network;
                            ctValues.Add(ctDef);
                        }

                        var ctCounter = 0;
                        // Stride 6 over 18 words: i = 0, 6, 12 updates CTs 1 to 3 in list order.
                        // Enabled comes from word i+1, the computed primary from i+3, the adapt
                        // flag from i+4 (true only for exactly 1) and the computed direction from
                        // i+5. The block must therefore cover at least 18 words.
                        for (int i = 0; i < CT_LELEMENT_COUNT * CT_LELEMENT_COUNT2 * CT_LELEMENT_COUNT; i += CT_LELEMENT_COUNT2 * CT_LELEMENT_COUNT)
                        {
                            ctDef = ctValues[ctCounter++];
                            ctDef.ComputedCTUsed = regsCt[i + 1] == 0 ? CTUsedComputed.NOT_ENABLED : CTUsedComputed.ENABLED;
                            ctDef.CTPrimaryComputed = regsCt[i + 3];
                            ctDef.IsCTAdapt = regsCt[i + 4] == 1;
                            ctDef.DirectionComputed = regsCt[i + 5] == 0 ? CTDirection.DIRECT : CTDirection.INDIRECT;
                        }

                        cVal.CTValues = ctValues;
                        var loadValues = new List<CLoadDefinition>();
                        var address = m_LoadDefAddress;
                        // Each load occupies a 32-register block, so load 0 is at m_LoadDefAddress
                        // and load 2 at m_LoadDefAddress + 64. The ushort cast wraps past 65535.
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            regs = protocol.ReadOperation(address, m_LoadDefLength);
                            var loadVal = GetLoadValue(regs, network);
                            loadValues.Add(loadVal);
                            address = (ushort)(address + 32);
                        }

                        cVal.LoadValues = loadValues;

                        r_ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        r_ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    r_ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                }
            }
            else
            {
                r_ret = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return r_ret;
        }
        /// <summary>
        /// Per-load layout: 0 enabled (true only for exactly 1), 1 type, 6 nominal current, 8
        /// nature, 9 usage, 10 to 25 name, 26 to 41 custom usage, so the block needs at least 42
        /// words. Words 2 to 5 are not read, because CT usage is taken from the load type instead.
        /// A null block yields a fresh object with default values.
        /// </summary>
        protected virtual CLoadDefinitionNewA40 GetLoadValue(ushort[] regs, NetworkB30Type network)
        {
            var cVal = new CLoadDefinitionNewA40();
            if (regs != null)
            {
                cVal.IsEnabled = regs[0] == 1;
                cVal.LoadType = GetLoadType(regs[1]);
                cVal.NominalCurrent = regs[6];
                cVal.Nature = regs[8];
                cVal.Usage = regs[9];
                cVal = GetCTUsed(cVal);
                ushort[] words = new ushort[16];
                // Each text field is copied into its own 16-word array before decoding, the same
                // 16-word size SetLoadValue encodes.
                System.Array.Copy(regs, 10, words, 0, 16);
                cVal.LoadName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(words);
                ushort[] wordsUsage = new ushort[16];
                System.Array.Copy(regs, 26, wordsUsage, 0, 16);
                cVal.CustomUsage = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(wordsUsage);
                cVal.NetworkType = network;
            }

            return cVal;
        }
        /// <summary>
        /// Sets CT1 to CT4 from the load type and returns the same instance it was given.
        /// THREE_PHASE and THREE_PHASE_N use CT1 to CT3, while DOUBLE_PHASE and DUAL_PHASE_N use
        /// CT1 and CT2. SINGLE_PHASE, DOUBLE_PHASE_N, SINGLE_DUAL_PHASE and FOUR_PHASE use CT1
        /// only, and any other type uses none. CT4 is NONE in every case.
        /// </summary>
        protected CLoadDefinitionNewA40 GetCTUsed(CLoadDefinitionNewA40 load)
        {   
            LoadType type = load.LoadType;
            CLoadDefinitionNewA40 cVal = load;
            switch (type)
            {
                default:
                    cVal.CT1 = CTUsed.NONE;
                    cVal.CT2 = CTUsed.NONE;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.THREE_PHASE:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.CT2;
                    cVal.CT3 = CTUsed.CT3;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.SINGLE_PHASE:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.NONE;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.DOUBLE_PHASE_N:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.NONE;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.DOUBLE_PHASE:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.CT2;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.SINGLE_DUAL_PHASE:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.NONE;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.DUAL_PHASE_N:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.CT2;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.THREE_PHASE_N:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.CT2;
                    cVal.CT3 = CTUsed.CT3;
                    cVal.CT4 = CTUsed.NONE;
                    break;
                case LoadType.FOUR_PHASE:
                    cVal.CT1 = CTUsed.CT1;
                    cVal.CT2 = CTUsed.NONE;
                    cVal.CT3 = CTUsed.NONE;
                    cVal.CT4 = CTUsed.NONE;
                    break;
            }

            return cVal;
        }
       
        private VoltageAssociation GetVoltageAssociated(ushort val)
        {
            VoltageAssociation result = VoltageAssociation.NOT_PRESENT;
            switch (val)
            {
                case 0:
                    result = VoltageAssociation.V12;
                    break;
                case 1:
                    result = VoltageAssociation.V23;
                    break;
                case 2:
                    result = VoltageAssociation.V31;
                    break;
                case 3:
                    result = VoltageAssociation.V2N;
                    break;
                case 5:
                    result = VoltageAssociation.NOT_PRESENT;
                    break;
            }

            return result;
        }
        
        /// <summary>
        /// Requires a CSectionContentLoadDefinitionB30 value and a successful UnlockRegister.
        /// Otherwise it returns -2 without writing anything.
        /// </summary>
        public override ICmdResult WriteServiceForced(
           string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult r_ret = null;
            ushort[] writeValuesRegs;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbusCfg = service as Rennetix.ProtocolModBus.ServiceModBusCfg;
            CSectionContentLoadDefinitionB30 cVal = value as CSectionContentLoadDefinitionB30;
            if (cVal != null)
            {
                r_ret = UnlockRegister(s_dev_name, service, value, protocol);
                if (r_ret != null && r_ret.Success)
                {
                    if (cVal.IsApplyComputed == false)
                    {
                        var ctValues = new List<CCTDefinition>();
                        ctValues = cVal.CTValues;
                        // Writes the rating at 3i and the direction at 3i+1 for CTs 1 to 3,
                        // matching the stride-3 read layout, while the third word of each triple
                        // stays 0. For example, CT 2 fills words 3 and 4.
                        writeValuesRegs = new ushort[m_Length];
                        int i = 0;
                        for (; i < 3; i++)
                        {
                            // CTs are matched by CTNumber rather than list position. If numbers
                            // repeat, FirstOrDefault takes the first match, and a missing CT is
                            // written as rating 16, direct.
                            CCTDefinition ctDef = ctValues.Where(x => (x.CTNumber - 1) == i).FirstOrDefault();
                            if (ctDef != null)
                            {
                                writeValuesRegs[0 + 3 * i] = (ushort)ctDef.CurrentRating;
                                writeValuesRegs[1 + 3 * i] = (ushort)(ctDef.Direction == CTDirection.DIRECT ? 0 : 1);
                            }
                            else
                            {
                                writeValuesRegs[0 + 3 * i] = 16;
                                writeValuesRegs[1 + 3 * i] = 0;
                            }
                        }

                        r_ret = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_Address, writeValuesRegs);
                        // The save runs only after a successful write. The load loop below still
                        // runs even if this fails, and the first failure is returned at the end.
                        if (r_ret != null && r_ret.Success) r_ret = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                        ICmdResult r_fail = null;
                        // A null result is replaced by a -2 error, so r_fail is non-null whenever
                        // the CT write or its save did not succeed.
                        if (r_ret == null || !r_ret.Success) r_fail = r_ret ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);

                        // One buffer is reused for every load, and index 7 is never set, so it
                        // stays 0 from this allocation.
                        writeValuesRegs = new ushort[m_LoadDefLength];
                        for (i = 0; i < m_NumberOfLoads; i++)
                        {
                            // The version is read again before each load. If that read fails, the
                            // load's write is skipped and -4 is recorded, unless an earlier
                            // failure is already kept.
                            ushort[] JBusVersionRegs = protocolModBus.ReadOperation(JBUS_VERSION_ADDRESS, 1);
                            if (JBusVersionRegs != null)
                            {
                                ushort JBusVersion = JBusVersionRegs[0];
                                // LoadValues must hold at least m_NumberOfLoads entries, or
                                // ElementAt throws.
                                CLoadDefinition load = cVal.LoadValues.ElementAt(i);
                                if (load != null)
                                {
                                    SetLoadValue(writeValuesRegs, load, JBusVersion, (ushort)i, s_dev_name, protocolModBus,
                                        serviceModbusCfg);
                                }

                                // Uses the same 32-register stride as the read, so load 1 goes to
                                // m_LoadDefAddress + 32.
                                ushort loadAddress = (ushort)(m_LoadDefAddress + 32 * i);
                                r_ret = protocolModBus.Write(s_dev_name, serviceModbusCfg, loadAddress, writeValuesRegs);
                                // The first failure is kept so a later success cannot mask it.
                                if (r_ret != null && r_ret.Success) r_ret = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                if (r_fail == null && (r_ret == null || !r_ret.Success)) r_fail = r_ret ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                            }
                            else if (r_fail == null)
                            {
                                r_fail = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -4, string.Format("Unable to read the data"));
                            }
                        }

                        // Without a failure, r_ret is the last load's save result. This branch
                        // never assigns ServiceValue.
                        if (r_fail != null) r_ret = r_fail;
                    }
                    else
                    {
                        // Computed mode writes the single word 2 to register 13792 and then saves.
                        // ServiceValue is replaced by the written value only when both steps
                        // succeed.
                        writeValuesRegs = new ushort[1];
                        writeValuesRegs[0] = 2;
                        r_ret = protocolModBus.Write(s_dev_name, serviceModbusCfg, 13792, writeValuesRegs);
                        if (r_ret != null && r_ret.Success)
                        {
                            r_ret = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                            if (r_ret != null && r_ret.Success)
                            {
                                ServiceValue = cVal;
                                r_ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                            }
                        }
                        else
                        {
                            // A failed save is returned as it came back, while a failed write
                            // becomes -2.
                            r_ret = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        }
                    }
                }
                else
                {
                    r_ret = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                }
            }
            else
            {
                r_ret = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
            }

            return r_ret;
        }

        /// <summary>
        /// Encodes one load using the same indices GetLoadValue reads, except that words 2 to 5
        /// carry CT1 to CT4. The jbusVersion, loadIndex and protocol arguments are not used in this
        /// override.
        /// </summary>
        protected override void SetLoadValue(ushort[] writeValuesRegs, CLoadDefinition load, ushort jbusVersion, ushort loadIndex,
            string s_dev_name, Rennetix.ProtocolModBus.ProtocolModBus protocolModBus,
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbusCfg)
        {
            writeValuesRegs[0] = (ushort)(load.IsEnabled ? 1 : 0);
            writeValuesRegs[1] = SetLoadType(load.LoadType);
            writeValuesRegs[2] = SetCTUsed(load.CT1);
            writeValuesRegs[3] = SetCTUsed(load.CT2);
            writeValuesRegs[4] = SetCTUsed(load.CT3);
            writeValuesRegs[5] = SetCTUsed(load.CT4);
            writeValuesRegs[6] = (ushort)load.NominalCurrent;
            writeValuesRegs[8] = (ushort)load.Nature;
            writeValuesRegs[9] = (ushort)load.Usage;
            // At least 16 words are expected back for each string. The name fills indices 10 to 25
            // and custom usage fills 26 to 41, so the buffer needs at least 42 words.
            ushort[] words = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName,16);
            writeValuesRegs[10] = words[0];
            writeValuesRegs[11] = words[1];
            writeValuesRegs[12] = words[2];
            writeValuesRegs[13] = words[3];
            writeValuesRegs[14] = words[4];
            writeValuesRegs[15] = words[5];
            writeValuesRegs[16] = words[6];
            writeValuesRegs[17] = words[7];
            writeValuesRegs[18] = words[8];
            writeValuesRegs[19] = words[9];
            writeValuesRegs[20] = words[10];
            writeValuesRegs[21] = words[11];
            writeValuesRegs[22] = words[12];
            writeValuesRegs[23] = words[13];
            writeValuesRegs[24] = words[14];
            writeValuesRegs[25] = words[15];
            ushort[] wordsUsage = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.CustomUsage, 16);
            writeValuesRegs[26] = wordsUsage[0];
            writeValuesRegs[27] = wordsUsage[1];
            writeValuesRegs[28] = wordsUsage[2];
            writeValuesRegs[29] = wordsUsage[3];
            writeValuesRegs[30] = wordsUsage[4];
            writeValuesRegs[31] = wordsUsage[5];
            writeValuesRegs[32] = wordsUsage[6];
            writeValuesRegs[33] = wordsUsage[7];
            writeValuesRegs[34] = wordsUsage[8];
            writeValuesRegs[35] = wordsUsage[9];
            writeValuesRegs[36] = wordsUsage[10];
            writeValuesRegs[37] = wordsUsage[11];
            writeValuesRegs[38] = wordsUsage[12];
            writeValuesRegs[39] = wordsUsage[13];
            writeValuesRegs[40] = wordsUsage[14];
            writeValuesRegs[41] = wordsUsage[15];
        }
    }
}
