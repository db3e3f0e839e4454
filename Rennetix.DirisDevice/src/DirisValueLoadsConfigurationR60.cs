/*
 * Reads and writes a device's load configuration over Modbus: three CT definitions plus
 * m_NumberOfLoads load definitions. ReadServiceForced reads the network type at address 4096 and
 * checks that the version register answers. It then reads the CT block at m_Address and the
 * computed CT block at m_ComputedCTAddress, then one block per load, 42 words apart, and fills the
 * content created by the constructor. WriteServiceForced takes a
 * CSectionContentLoadDefinitionNewA40 and, after an unlock, either writes the CT block and every
 * load block, each followed by SaveRegister, or writes only a single apply word when
 * IsApplyComputed is set.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Specialises the B30 load configuration with its own register layout for CTs and loads and
    /// its own read and write paths.
    /// </summary>
    public class DirisValueLoadsConfigurationR60 : DirisValueLoadsConfigurationB30
    {
        protected const string LoadTypeStr = "LoadType_";

        //Default Ctor
        public DirisValueLoadsConfigurationR60(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Assigned after the base constructor runs, so this empty content is what
            // ReadServiceForced casts and fills in place.
            m_serviceValue = new CSectionContentLoadDefinitionB30();
        }

        /// <summary>
        /// Left empty, so calls to this hook do not change the service value.
        /// </summary>
        protected override void UpdateServiceValue(object param)
        {
        }

        /// <summary>
        /// Failure of the network read, the version read or either CT read gives the same -4
        /// result. Content is not touched until all of them succeed.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;
            ushort[] regs;
            ushort[] regsCT;

            var protocolModBus = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;

            var content = m_serviceValue as CSectionContentLoadDefinitionB30;
            //refresh network type
            regs = protocolModBus.ReadOperation(4096, 1);
            if (regs != null)
            {
                // The single word from address 4096 is cast straight to NetworkB30Type, and every
                // CT and load decoded below is tagged with it.
                NetworkB30Type networkType = (NetworkB30Type)regs[0];
                //get diris internal version
                regs = protocolModBus.ReadOperation(JBUS_VERSION_ADDRESS, 1);
                // The version word is only checked for a reply; its value is not used by this
                // method.
                if (regs != null)
                {
                    regs = protocolModBus.ReadOperation(m_Address, m_Length);
                    regsCT = protocolModBus.ReadOperation(m_ComputedCTAddress, m_ComputedCTLength);
                    // Both CT reads must succeed. A failure of either gives -4 with no change to
                    // content.
                    if (regs != null && regsCT != null)
                    {
                        List<CCTDefinition> ctValues = new List<CCTDefinition>();
                        CCTDefinition cct = null;
                        //for 3 set of regs, build 3 CCT values
                        for (int i = 0; i < (3 * 3); i += 3)
                        {
                            // i steps by 3 over the first 9 words of the CT block. CT n uses word
                            // 3(n-1) for current rating, the next for direction and the next for
                            // voltage association; for example, CT 2 reads words 3, 4 and 5. i =
                            // 0, 3 and 6 give CT numbers 1, 2 and 3.
                            cct = new CCTDefinition();
                            cct.CTNumber = i / 3 + 1;
                            cct.CurrentRating = regs[i];

                            //if value if 0 then "send" else "receive"
                            cct.Direction = regs[i + 1] == 0 ? CTDirection.send : CTDirection.receive;

                            cct.VoltageAssociated = GetVoltageAssociated(regs[i + 2]);

                            // These computed-CT fields are all set again by the next loop, which
                            // reads the computed block with a stride of 6.
                            cct.ComputedCTUsed = regsCT[i + 1] == 0 ? CTUsedComputed.disabled : CTUsedComputed.enabled;
                            cct.CTPrimaryComputed = regsCT[i + 1];
                            cct.IsCTAdapt = (regsCT[i + 2] == 1 ? true : false);
                            cct.NetworkType = networkType;

                            ctValues.Add(cct);
                        }

                        // Computed CT k (0-based) uses word 6k+1 for the used flag, 6k+3 for the
                        // primary, 6k+4 for the adapt flag and 6k+5 for both direction and voltage
                        // association. For example, CT 3 reads words 13, 15, 16 and 17, so regsCT
                        // must hold at least 18 words.
                        int j = 0;
                        //for 3 sets of computed cts values, update the CCT values
                        for (int i = 0; i < 3 * 6; i += 6)
                        {
                            // j walks ctValues in order, so computed block k updates CT number
                            // k+1.
                            cct = ctValues[j++];
                            cct.ComputedCTUsed = regsCT[i + 1] == 0 ? CTUsedComputed.disabled : CTUsedComputed.enabled;
                            cct.CTPrimaryComputed = regsCT[i + 3];
                            cct.IsCTAdapt = (regsCT[i + 4] == 1 ? true : false);
                            cct.DirectionComputed = regsCT[i + 5] == 0 ? CTDirection.send : CTDirection.receive;
                            cct.VoltageAssociatedComputed = GetVoltageAssociated(regsCT[i + 5]);
                        }

                        content.CTValues = ctValues;

                        List<CLoadDefinition> lds = new List<CLoadDefinition>();
                        // Load blocks start at m_LoadDefAddress and sit 42 words apart (32 + 10),
                        // the same step WriteServiceForced uses.
                        var loadDefAddress = m_LoadDefAddress;
                        //for each set of registers containing a load configuration, build a load definition
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            // A failed load read is not treated as an error. GetLoadValue returns
                            // a default CLoadDefinition for null regs, so the list still gets
                            // m_NumberOfLoads entries.
                            regs = protocolModBus.ReadOperation(loadDefAddress, m_LoadDefLength);
                            CLoadDefinition load = GetLoadValue(regs, networkType);
                            lds.Add(load);

                            loadDefAddress += 32 + 10;
                        }

                        content.LoadValues = lds;
                        ret = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        ret = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4
                            , string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    ret = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4
                        , string.Format("Unable to read the data"));
                }
            }
            else
            {
                ret = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4
                    , string.Format("Unable to read the data"));
            }

            return ret;
        }

        /// <summary>
        /// Decodes one load block. Word 0 is the enable flag (only 1 means enabled), 1 the load
        /// type, 6 the nominal current, 8 the nature, 9 the usage and 10 to 25 the name. CT1 to CT4
        /// are not read but derived from the load type.
        /// </summary>
        protected virtual CLoadDefinition GetLoadValue(ushort[] regs, NetworkB30Type network)
        {
            CLoadDefinition loadDefinition = new CLoadDefinition();

            if (regs != null)
            {
                loadDefinition.IsEnabled = (regs[0] == 1);
                loadDefinition.LoadType = GetLoadType(regs[1]);
                loadDefinition.NominalCurrent = regs[6];
                loadDefinition.Nature = (int)regs[8];
                loadDefinition.Usage = (int)regs[9];
                // Must follow the LoadType assignment, because GetCTUsed switches on it.
                loadDefinition = GetCTUsed(loadDefinition);

                ushort[] stringRegValue = new ushort[16];
                Array.Copy(regs, 10, stringRegValue, 0, 16);
                loadDefinition.LoadName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(stringRegValue);
                loadDefinition.NetworkType = network;
            }

            return loadDefinition;
        }

        /// <summary>
        /// Changes and returns the same object. Single1ph, Single2ph and Bi3ph use CT1 only; Bi2ph
        /// and Bi4ph use CT1 and CT2; Tri3ph, Tri4ph and Quad use CT1 to CT3; any other type uses
        /// none. CT4 is none in every case.
        /// </summary>
        protected CLoadDefinition GetCTUsed(CLoadDefinition load)
        {
            LoadType loadType = load.LoadType;
            CLoadDefinition val = load;
            switch (loadType)
            {
                default:
                    val.CT1 = CTUsed.none;
                    val.CT2 = CTUsed.none;
                    val.CT3 = CTUsed.none;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Single1ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.none;
                    val.CT3 = CTUsed.none;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Single2ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.none;
                    val.CT3 = CTUsed.none;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Bi2ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.ct2;
                    val.CT3 = CTUsed.none;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Bi3ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.none;
                    val.CT3 = CTUsed.none;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Bi4ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.ct2;
                    val.CT3 = CTUsed.none;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Tri3ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.ct2;
                    val.CT3 = CTUsed.ct3;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Tri4ph:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.ct2;
                    val.CT3 = CTUsed.ct3;
                    val.CT4 = CTUsed.none;
                    break;
                case LoadType.Quad:
                    val.CT1 = CTUsed.ct1;
                    val.CT2 = CTUsed.ct2;
                    val.CT3 = CTUsed.ct3;
                    val.CT4 = CTUsed.none;
                    break;
            }
            return val;
        }

        /// <summary>
        /// Raw 0 to 3 map to V1N, V2N, V3N and VND; 5 and any other value give Unknown.
        /// </summary>
        private VoltageAssociation GetVoltageAssociated(ushort val)
        {
            VoltageAssociation voltageAssociated = VoltageAssociation.Unknown;
            switch (val)
            {
                case 0:
                    voltageAssociated = VoltageAssociation.V1N;
                    break;
                case 1:
                    voltageAssociated = VoltageAssociation.V2N;
                    break;
                case 2:
                    voltageAssociated = VoltageAssociation.V3N;
                    break;
                case 3:
                    voltageAssociated = VoltageAssociation.VND;
                    break;
                case 5:
                    voltageAssociated = VoltageAssociation.Unknown;
                    break;
            }

            return voltageAssociated;
        }

        /// <summary>
        /// Maps a voltage association back to its raw register value.
        /// </summary>
        private ushort GetVoltageAssociatedRegister(VoltageAssociation voltageAssociated)
        {
            // Unknown and any unlisted value become 5, the raw value GetVoltageAssociated turns
            // back into Unknown.
            switch (voltageAssociated)
            {
                case VoltageAssociation.V1N:
                    return 0;
                case VoltageAssociation.V2N:
                    return 1;
                case VoltageAssociation.V3N:
                    return 2;
                case VoltageAssociation.VND:
                    return 3;
                default:
                    return 5;
            }
        }

        /// <summary>
        /// Accepts only CSectionContentLoadDefinitionNewA40; other types, or a failed unlock, give
        /// -2. Without IsApplyComputed it writes the CT block and then each load block. With it,
        /// only the apply word is written, and on success the content becomes the new ServiceValue.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult ret = null;

            var serviceModBusProtocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var serviceModbusCfg = service as ServiceModBusCfg;

            var jBusSetParam = value as CSectionContentLoadDefinitionNewA40;
            if (jBusSetParam != null)
            {
                //check if "apply" is true, if false then continue
                ret = UnlockRegister(s_dev_name, service, value, protocol);
                if (ret != null && ret.Success)
                {
                    if (!jBusSetParam.IsApplyComputed)
                    {
                        // The new list is replaced at once by jBusSetParam.CTValues. CTs are
                        // matched by CTNumber, not by list position, so CT 1 always fills words 0
                        // to 2, CT 2 words 3 to 5 and CT 3 words 6 to 8, whatever the order.
                        List<CCTDefinition> cCTDefinitions = new List<CCTDefinition>();
                        cCTDefinitions = jBusSetParam.CTValues;
                        // Entries at 3*i + 2 (voltage) are written as 0 when a CT definition is missing.
                        ushort[] writeValuesRegs = new ushort[m_Length];


                        for (int i = 0; i < 3; i++)
                        {
                            //Get the CT
                            var ctDefinition = cCTDefinitions.Where(x => (x.CTNumber - 1) == i).FirstOrDefault();
                            // A missing CT number is written with rating 16 and direction send.
                            if (ctDefinition != null)
                            {
                                //Set the Current Rating for specific CT
                                writeValuesRegs[3 * i + 0] = (ushort)ctDefinition.CurrentRating;
                                //Set the CT Direction
                                writeValuesRegs[3 * i + 1] =
                                    ctDefinition.Direction == CTDirection.send ? (ushort)0 : (ushort)1;  //if value if 0x0000 then "send" else "receive"
                                //Set the Voltage Association
                                writeValuesRegs[3 * i + 2] = GetVoltageAssociatedRegister(ctDefinition.VoltageAssociated);
                            }
                            else
                            {
                                //Set the Current Rating for specific CT
                                writeValuesRegs[3 * i + 0] = (ushort)16;
                                //Set the CT Direction
                                writeValuesRegs[3 * i + 1] = (ushort)0; //if value if 0x0000 then "send" else "receive"
                            }
                        }                        

                        // The whole m_Length buffer is written at m_Address, so any words past
                        // index 8 go out as 0.
                        ret = serviceModBusProtocol.Write(s_dev_name, serviceModbusCfg, m_Address, writeValuesRegs);
                        if (ret != null && ret.Success)
                        {
                            ret = SaveRegister(s_dev_name, service, value, protocol);
                        }
                        // The CT block result seeds the tracking. If it failed, failedResult keeps
                        // it and later load failures do not replace it.
                        bool allSucceeded = ret != null && ret.Success;
                        ICmdResult failedResult = ret;

                        // One buffer is reused for every load. SetLoadValue sets words 0 to 6 and
                        // 8 to 41, so the buffer needs at least 42 words and word 7 stays 0.
                        writeValuesRegs = new ushort[m_LoadDefLength];
                        //get load definition
                        var loadList = jBusSetParam.LoadValues;


                        // ret is overwritten on each pass; the first failure is kept and returned
                        // after the loop.
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            // The version register is read again for each load and its word is
                            // passed to SetLoadValue.
                            var regs = serviceModBusProtocol.ReadOperation(JBUS_VERSION_ADDRESS, 1);
                            if (regs != null)
                            {
                                ushort jbusVersion = regs[0];
                                // LoadValues must hold at least m_NumberOfLoads entries, because
                                // ElementAt(i) throws ArgumentOutOfRangeException otherwise.
                                CLoadDefinitionNewA40 load = loadList.ElementAt(i);
                                if (load != null)
                                {
                                    SetLoadValue(writeValuesRegs, load, jbusVersion, (ushort)i, s_dev_name, serviceModBusProtocol, serviceModbusCfg);
                                }

                                // For example, load i = 2 is written at m_LoadDefAddress + 84.
                                ushort loadAddress = (ushort)(m_LoadDefAddress + (32 + 10) * i);
                                ret = serviceModBusProtocol.Write(s_dev_name, serviceModbusCfg, loadAddress, writeValuesRegs);
                                if (ret != null && ret.Success)
                                {
                                    ret = SaveRegister(s_dev_name, service, value, protocol);
                                }
                                // A null result counts as a failure here too, as it does for the
                                // CT block.
                                if (allSucceeded && (ret == null || !ret.Success))
                                {
                                    allSucceeded = false;
                                    failedResult = ret;
                                }
                            }
                        }
                        if (!allSucceeded)
                        {
                            ret = failedResult;
                        }
                    }
                    else
                    {
                        // Writes the value 2 to register 13792 (0x35E0) and then saves. If the
                        // save fails, its own result is returned rather than -2, and ServiceValue
                        // is replaced only when both steps succeed.
                        ushort[] writeValuesRegs = new ushort[1];

                        //--To apply changes
                        //Address, HexData
                        //0x35E0, 0002
                        writeValuesRegs[0] = 0x00002;
                        ret = serviceModBusProtocol.Write(s_dev_name, serviceModbusCfg, 13792, writeValuesRegs);
                        if (ret != null && ret.Success)
                        {                            
                            ret = SaveRegister(s_dev_name, service, value, protocol);
                            if (ret != null && ret.Success)
                            {
                                ServiceValue = jBusSetParam;
                                ret = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                            }
                        }
                        else
                        {
                            //JBusWriteResponse.NotSuccessful
                            ret = new Rennetix.Protocol.CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        }
                    }
                }
                else
                {
                    //JBusWriteResponse.NotSuccessful
                    ret = new Rennetix.Protocol.CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                }
            }
            else
            {
                //JBusWriteResponse.NotSuccessful
                ret = new Rennetix.Protocol.CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
            }

            return ret;
        }

        /// <summary>
        /// Fills one load block in the layout GetLoadValue reads: word 0 enable (1 or 0), 1 load
        /// type, 2 to 5 CT1 to CT4, 6 nominal current, 8 nature, 9 usage, 10 to 25 name and 26 to
        /// 41 custom usage, each string as 16 words. Word 7 is not set here.
        /// </summary>
        protected override void SetLoadValue(ushort[] writeValuesRegs, CLoadDefinition load, ushort jbusVersion, ushort loadIndex
           , string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            writeValuesRegs[0] = (ushort)(load.IsEnabled ? 1 : 0);
            writeValuesRegs[1] = SetLoadType(load.LoadType);
            writeValuesRegs[2] = SetCTUsed(load.CT1);
            writeValuesRegs[3] = SetCTUsed(load.CT2);
            writeValuesRegs[4] = SetCTUsed(load.CT3);
            writeValuesRegs[5] = SetCTUsed(load.CT4);
            // The cast to ushort keeps only the low 16 bits of NominalCurrent.
            writeValuesRegs[6] = (ushort)load.NominalCurrent;
            writeValuesRegs[8] = (ushort)load.Nature;
            writeValuesRegs[9] = (ushort)load.Usage;
            ushort[] stringRegValue = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName, 16);
            writeValuesRegs[10] = stringRegValue[0];
            writeValuesRegs[11] = stringRegValue[1];
            writeValuesRegs[12] = stringRegValue[2];
            writeValuesRegs[13] = stringRegValue[3];
            writeValuesRegs[14] = stringRegValue[4];
            writeValuesRegs[15] = stringRegValue[5];
            writeValuesRegs[16] = stringRegValue[6];
            writeValuesRegs[17] = stringRegValue[7];
            writeValuesRegs[18] = stringRegValue[8];
            writeValuesRegs[19] = stringRegValue[9];
            writeValuesRegs[20] = stringRegValue[10];
            writeValuesRegs[21] = stringRegValue[11];
            writeValuesRegs[22] = stringRegValue[12];
            writeValuesRegs[23] = stringRegValue[13];
            writeValuesRegs[24] = stringRegValue[14];
            writeValuesRegs[25] = stringRegValue[15];
            // Custom usage fills words 26 to 41. GetLoadValue reads only up to word 25, so this
            // text is written but not read back by this class.
            ushort[] stringRegValueLoadUsage = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.CustomUsage, 16);
            writeValuesRegs[26] = stringRegValueLoadUsage[0];
            writeValuesRegs[27] = stringRegValueLoadUsage[1];
            writeValuesRegs[28] = stringRegValueLoadUsage[2];
            writeValuesRegs[29] = stringRegValueLoadUsage[3];
            writeValuesRegs[30] = stringRegValueLoadUsage[4];
            writeValuesRegs[31] = stringRegValueLoadUsage[5];
            writeValuesRegs[32] = stringRegValueLoadUsage[6];
            writeValuesRegs[33] = stringRegValueLoadUsage[7];
            writeValuesRegs[34] = stringRegValueLoadUsage[8];
            writeValuesRegs[35] = stringRegValueLoadUsage[9];
            writeValuesRegs[36] = stringRegValueLoadUsage[10];
            writeValuesRegs[37] = stringRegValueLoadUsage[11];
            writeValuesRegs[38] = stringRegValueLoadUsage[12];
            writeValuesRegs[39] = stringRegValueLoadUsage[13];
            writeValuesRegs[40] = stringRegValueLoadUsage[14];
            writeValuesRegs[41] = stringRegValueLoadUsage[15];
        }
    }
}
