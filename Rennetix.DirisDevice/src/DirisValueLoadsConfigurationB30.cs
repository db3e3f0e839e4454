/*
 * Reads and writes a Modbus device's load definitions together with the current-transformer (CT)
 * settings behind them. ReadServiceForced first reads the network type and the JBus version. It
 * then decodes a CT block of three registers per load and a computed-CT block of six registers per
 * load into CCTDefinition entries. Finally it reads each load's 32-register definition block, with
 * GetLoadName choosing the name format that the JBus version supports. WriteServiceForced unlocks
 * the registers and then either writes the CT block and every load block back, each write followed
 * by SaveRegister, or sends the single apply-computed command. The Get* and Set* helpers translate
 * between register codes and enum values in both directions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Services;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DirisValueLoadsConfigurationB30 class definition
    /// </summary>
    public class DirisValueLoadsConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// Attribute names read by the constructor. A missing or unparsable attribute leaves its
        /// field at 0, and several fields treat 0 specially.
        /// </summary>
        protected const string XML_ATTR_LOADDEF_ADDRESS = "AddressLoadDef";
        protected const string XML_ATTR_LOADDEF_LENGTH = "LengthLoadDef";
        protected const string XML_ATTR_COMPUTEDCT_ADDRESS = "AddressComputedCT";
        protected const string XML_ATTR_COMPUTEDCT_LENGTH = "LengthComputedCT";
        protected const string XML_ATTR_NUMBEROFLOADS = "NumberOfLoads";
        protected const string XML_ATTR_EXTENDEDNAME_JBUSVERSION = "ExtendedNameJBusVersion";
        protected const string XML_ATTR_NAME_32BYTE_JBUS_VERSION = "Name32ByteJBusVersion";
        protected const string XML_ATTR_32BYTE_NAME_LENGTH = "LengthName32Byte";
        protected const string XML_ATTR_32BYTE_NAME_ADDRESS = "AddressName32Byte";

        protected ushort m_LoadDefAddress;
        protected ushort m_LoadDefLength;
        protected ushort m_ComputedCTAddress;
        protected ushort m_ComputedCTLength;
        /// <summary>
        /// Sets how many CT triples, computed-CT sextets, name blocks and definition blocks are
        /// read or written.
        /// </summary>
        protected ushort m_NumberOfLoads;
        /// <summary>
        /// JBus version from which 8-word names are used. At 0 every device version qualifies,
        /// because the version is unsigned.
        /// </summary>
        protected ushort m_ExtendedNameJBusVersion;
        /// <summary>
        /// JBus version from which names live in separate 16-register blocks starting at
        /// m_Address32Byte. A value of 0 turns this mode off.
        /// </summary>
        protected ushort m_Name32ByteJBusVersion;
        protected ushort m_Length32Byte;
        protected ushort m_Address32Byte;

        /// <summary>
        /// Register holding the device's JBus version, which is read before any name is decoded or
        /// encoded.
        /// </summary>
        protected const int JBUS_VERSION_ADDRESS = 50006;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param">XML node</param>
		public DirisValueLoadsConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The service value is created before the XML is parsed, and ReadServiceForced fills
            // it in place.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentLoadDefinitionB30();

            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_LOADDEF_ADDRESS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_LoadDefAddress);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_LOADDEF_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_LoadDefLength);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_COMPUTEDCT_ADDRESS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_ComputedCTAddress);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_COMPUTEDCT_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_ComputedCTLength);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_NUMBEROFLOADS);
                if(xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_NumberOfLoads);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_EXTENDEDNAME_JBUSVERSION);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_ExtendedNameJBusVersion);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_NAME_32BYTE_JBUS_VERSION);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_Name32ByteJBusVersion);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_Length32Byte);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_ADDRESS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_Address32Byte);
                }
            }
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret_val = null;

            ushort[] result;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadDefinitionB30 loadDefinition = m_serviceValue as CSectionContentLoadDefinitionB30;

            // The single word at 0x3000 is cast directly to NetworkB30Type and stamped on every CT
            // and load definition built below.
            result = protocol.ReadOperation(0x3000, 1, null);
            if (result != null)
            {
                NetworkB30Type network = (NetworkB30Type)result[0];

                // This read runs only after a successful network-type read. A failure here or in
                // the block reads below returns eREADCMD before the service value is touched.
                result = protocol.ReadOperation(JBUS_VERSION_ADDRESS, 1, null);
                if (result != null)
                {
                    ushort jbusVersion = result[0];
                    result = protocol.ReadOperation(m_Address, m_Length, null);
                    // Both CT blocks are read before either is checked, and both must arrive
                    // before anything is decoded.
                    ushort[] resultComputed = protocol.ReadOperation(m_ComputedCTAddress, m_ComputedCTLength, null);
                    if (result != null && resultComputed != null)
                    {
                        CCTDefinition ctDef;
                        List<CCTDefinition> lCTDef = new List<CCTDefinition>();
                        List<String> l32ByteName = new List<string>();


                        // Each load has three registers: current rating, direction (0 is input,
                        // anything else output) and a voltage code. CT 2, for instance, comes from
                        // result[3..5], so m_Length must cover m_NumberOfLoads * 3 registers.
                        for (int i = 0; i < (m_NumberOfLoads * 3); i = i + 3)
                        {
                            ctDef = new CCTDefinition();
                            ctDef.CTNumber = (i / 3) + 1;
                            ctDef.CurrentRating = result[i];
                            ctDef.Direction = result[i + 1] == 0 ? CTDirection.Input : CTDirection.Output;
                            ctDef.VoltageAssociated = GetVoltageAssociated(result[i + 2]);
                            ctDef.NetworkType = network;
                            lCTDef.Add(ctDef);
                        }

                        int j = 0;
                        // Each load has six registers in the computed block, matched to CTs by
                        // position through j, and offset 1 is not read. The adapt flag is set only
                        // when the register is exactly 0x01. CT 2 uses resultComputed[6..11], so
                        // m_ComputedCTLength must cover m_NumberOfLoads * 6.
                        for (int i = 0; i < m_NumberOfLoads * 6; i = i + 6)
                        {
                            ctDef = lCTDef[j++];
                            ctDef.ComputedCTUsed = resultComputed[i] == 0 ? CTUsedComputed.CalculatedNeutral : CTUsedComputed.CalculatedLineReturn;
                            ctDef.CTPrimaryComputed = resultComputed[i + 2];
                            ctDef.IsCTAdapt = resultComputed[i + 3] == 0x01 ? true : false;
                            ctDef.DirectionComputed = resultComputed[i + 4] == 0 ? CTDirection.Input : CTDirection.Output;
                            ctDef.VoltageAssociatedComputed = GetVoltageAssociated(resultComputed[i + 5]);
                        }

                        loadDefinition.CTValues = lCTDef;

                        // 32-byte names are read only when the mode is configured (nonzero) and
                        // the device version reaches it. GetLoadName and SetLoadValue apply the
                        // same test.
                        if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
                        {
                            ushort address = m_Address32Byte;
                            for (int i = 0; i < m_NumberOfLoads; i++)
                            {
                                result = protocol.ReadOperation(address, m_Length32Byte, null);
                                if (result != null)
                                {
                                    string Name32Byte = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(result);
                                    l32ByteName.Add(Name32Byte);
                                }
                                else
                                {
                                    ret_val = new CmdResult(s_dev_name, Cfg.ServiceName, ServiceCommandError.eREADCMD, string.Format("Unable to read the data"));
                                    l32ByteName.Add(String.Empty);
                                }
                                // Name blocks are 16 registers apart, so load 3 starts at
                                // m_Address32Byte + 32. If a read fails, an empty name is kept
                                // and the loop moves on to the next block.
                                address = (ushort)(address + 16);
                            }
                        }
                        else
                        {
                            // One empty entry per load keeps l32ByteName indexable by load index
                            // below, whichever branch ran.
                            for (int i = 0; i < m_NumberOfLoads; i++)
                            {
                                l32ByteName.Add(String.Empty);
                            }
                        }

                        // An optional Dictionary<ParamType, List<int>> limits which loads are
                        // read, by zero-based index. Any other param reads all loads.
                        Dictionary<ParamType, List<int>> dic = param as Dictionary<ParamType, List<int>>;
                        List<int> indexLoadsToInclude = null;
                        if (dic != null && dic.ContainsKey(ParamType.LoadsIndex))
                        {
                            indexLoadsToInclude = dic[ParamType.LoadsIndex].ToList();
                        }

                        List<CLoadDefinition> loadDefinitions = new List<CLoadDefinition>();
                        ushort loadDefRegisters = m_LoadDefAddress;
                        // The definition address advances by 32 for every load, whether read or
                        // skipped, so load i always starts at m_LoadDefAddress + 32 * i. With 4
                        // loads and indices 1 and 3, the blocks at +32 and +96 are read.
                        // LoadValues then holds two entries in ascending index order, not
                        // positioned by load number.
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            if (indexLoadsToInclude == null ||
                                indexLoadsToInclude.Contains(i))
                            {
                                // A failed read is not treated as an error here: GetLoadValue
                                // receives null and returns a default CLoadDefinitionB30.
                                result = protocol.ReadOperation(loadDefRegisters, m_LoadDefLength, null);
                                CLoadDefinition loadDef = GetLoadValue(result, network, jbusVersion, l32ByteName[i]);
                                loadDefinitions.Add(loadDef);
                            }
                            loadDefRegisters = (ushort)(loadDefRegisters + 32);
                        }
                        loadDefinition.LoadValues = loadDefinitions;

                        ret_val = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        ret_val = new CmdResult(s_dev_name, Cfg.ServiceName, ServiceCommandError.eREADCMD, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    ret_val = new CmdResult(s_dev_name, Cfg.ServiceName, ServiceCommandError.eREADCMD, string.Format("Unable to read the data"));
                }
            }
            else
            {
                ret_val = new CmdResult(s_dev_name, Cfg.ServiceName, ServiceCommandError.eREADCMD, string.Format("Unable to read the data"));
            }

            return ret_val;
        }

        /// <summary>
        /// Decodes one definition block: registers 0 to 6, a name starting at index 8, and
        /// registers 16 and 17. Register 7 is not read. When regs is not null it must hold at least
        /// 18 values.
        /// </summary>
        protected virtual CLoadDefinition GetLoadValue(ushort[] regs, NetworkB30Type network, ushort jbusVersion, string name32Byte)
        {
            CLoadDefinition loadDef = new CLoadDefinitionB30();
            if (regs != null)
            {
                loadDef.IsEnabled = regs[0] == 0x1;
                loadDef.LoadType = GetLoadType(regs[1]);
                loadDef.CT1 = GetCTUsed(regs[2]);
                loadDef.CT2 = GetCTUsed(regs[3]);
                loadDef.CT3 = GetCTUsed(regs[4]);
                loadDef.CT4 = GetCTUsed(regs[5]);
                loadDef.NominalCurrent = regs[6];
                string loadName = GetLoadName(regs,jbusVersion, 8, name32Byte);
                loadDef.LoadName = loadName;
                loadDef.Nature = regs[16];
                loadDef.Usage = regs[17];
                loadDef.NetworkType = network;
            }
            return loadDef;
        }

        /// <summary>
        /// Picks the first name format that applies: the separately read 32-byte name, then eight
        /// words from nameIndex, then four words from nameIndex. Example with both version
        /// thresholds at 0: the first test fails and the second always passes, so eight words are
        /// decoded.
        /// </summary>
        protected string GetLoadName(ushort[] regs, ushort jbusVersion, int nameIndex, string name32Byte)
        {
            string name;
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
            {
                name = name32Byte;
            }
            else if (jbusVersion >= m_ExtendedNameJBusVersion)
            {
                ushort[] name16Byte = new ushort[8];
                Array.Copy(regs, nameIndex, name16Byte, 0, 8);
                name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(name16Byte);
            }
            else
            {
                ushort[] name12Byte = new ushort[4];
                Array.Copy(regs, nameIndex, name12Byte, 0, 4);
                name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(name12Byte);
            }
            return name;
        }

        /// <summary>
        /// Codes 0 to 5 map to their CTUsed values. 0xFF and any other code give CT11, which
        /// SetCTUsed writes back as 0xFF.
        /// </summary>
        protected CTUsed GetCTUsed(ushort value)
        {
            CTUsed ctUsed = CTUsed.CT11;
            switch (value)
            {
                case 0x00:
                    ctUsed = CTUsed.CT12;
                    break;
                case 0x01:
                    ctUsed = CTUsed.CT12k25;
                    break;
                case 0x02:
                    ctUsed = CTUsed.CT13;
                    break;
                case 0x03:
                    ctUsed = CTUsed.CT14;
                    break;
                case 0x04:
                    ctUsed = CTUsed.CT16;
                    break;
                case 0x05:
                    ctUsed = CTUsed.CT110;
                    break;
                case 0xFF:
                    ctUsed = CTUsed.CT11;
                    break;
            }
            return ctUsed;
        }

        /// <summary>
        /// Codes 0 to 3 map to a voltage, while 5 and any other code, such as 4, give NONE.
        /// SetVoltageAssociated writes NONE as 5, so a code of 4 read from the device is written
        /// back as 5.
        /// </summary>
        protected VoltageAssociation GetVoltageAssociated(ushort val)
        {
            VoltageAssociation voltage = VoltageAssociation.NONE;
            switch (val)
            {
                case 0x00:
                    voltage = VoltageAssociation.U12;
                    break;
                case 0x01:
                    voltage = VoltageAssociation.U23;
                    break;
                case 0x02:
                    voltage = VoltageAssociation.U13;
                    break;
                case 0x03:
                    voltage = VoltageAssociation.U1N;
                    break;
                case 0x05:
                    voltage = VoltageAssociation.NONE;
                    break;
            }
            return voltage;
        }

        /// <summary>
        /// Codes 0 to 0x0A map one to one onto LoadType. Anything higher gives UNKNOWN, which
        /// SetLoadType writes back as 0.
        /// </summary>
        protected LoadType GetLoadType(ushort val)
        {
            LoadType ldType = LoadType.UNKNOWN;
            switch (val)
            {
                case 0x00:
                    ldType = LoadType.UNKNOWN;
                    break;
                case 0x01:
                    ldType = LoadType.PUMP;
                    break;
                case 0x02:
                    ldType = LoadType.AIR_COND;
                    break;
                case 0x03:
                    ldType = LoadType.ELEVATOR;
                    break;
                case 0x04:
                    ldType = LoadType.LIGHTNING;
                    break;
                case 0x05:
                    ldType = LoadType.HEATING;
                    break;
                case 0x06:
                    ldType = LoadType.FANS;
                    break;
                case 0x07:
                    ldType = LoadType.MOTOR;
                    break;
                case 0x08:
                    ldType = LoadType.PACKAGED_UNIT;
                    break;
                case 0x09:
                    ldType = LoadType.COOLING_TOWER;
                    break;
                case 0x0A:
                    ldType = LoadType.OTHER;
                    break;
            }
            return ldType;
        }

        /// <summary>
        /// Only a CSectionContentLoadDefinitionB30 value is accepted, and nothing is written unless
        /// UnlockRegister succeeds. Either failure returns a plain eWRITECMD result.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regValues;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentLoadDefinitionB30 loadDefinition = value as CSectionContentLoadDefinitionB30;

            if (loadDefinition != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // Unless IsApplyComputed is set, the CT block is written first and then every
                    // load block. When it is set, only the single command at 0x35E0 is sent.
                    if (!loadDefinition.IsApplyComputed)
                    {
                        List<CCTDefinition> lCTDef = new List<CCTDefinition>();
                        lCTDef = loadDefinition.CTValues;
                        regValues = new ushort[m_Length];
                        // CTs are matched by CTNumber, not by list position. A load with no
                        // matching CT is written as rating 16, input and voltage code 5, which
                        // reads back as NONE.
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            CCTDefinition ctDef = lCTDef.Where(x => (x.CTNumber - 1) == i).FirstOrDefault();
                            if (ctDef != null)
                            {
                                regValues[(i * 3) + 0] = (ushort)ctDef.CurrentRating;//0 to 65535
                                regValues[(i * 3) + 1] = (ushort)(ctDef.Direction == CTDirection.Input ? 0x00 : 0x01);
                                regValues[(i * 3) + 2] = SetVoltageAssociated(ctDef.VoltageAssociated);
                            }
                            else
                            {
                                regValues[(i * 3) + 0] = 16;
                                regValues[(i * 3) + 1] = 0x00;
                                regValues[(i * 3) + 2] = 0x05;
                            }
                        }

                        result = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_Address, regValues);
                        if (result != null && result.Success)
                        {
                            result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);

                        }
                        // The CT outcome is saved here because the load writes below reuse result
                        // and would otherwise overwrite it.
                        ICmdResult ctWriteResult = result;

                        regValues = new ushort[m_LoadDefLength];
                        // The JBus version is read again for each load. If that read fails, the
                        // load is skipped without writing and result is left unchanged.
                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {                            
                            ushort[] versionJBus = protocolModBus.ReadOperation(JBUS_VERSION_ADDRESS, 1, null);
                            if (versionJBus != null)
                            {
                                ushort jbusVersion = versionJBus[0];
                                // LoadValues is taken by position, so it must hold one entry per
                                // load in index order, as a read with no LoadsIndex filter
                                // produces. ElementAt throws if the list is shorter.
                                CLoadDefinition loadDef = loadDefinition.LoadValues.ElementAt(i);
                                if (loadDef != null)
                                {
                                    SetLoadValue(regValues, loadDef, jbusVersion, (ushort)i, s_dev_name, protocolModBus, serviceModbusCfg);
                                }
                                // Uses the same 32-register stride as the read, so load 2 goes to
                                // m_LoadDefAddress + 64. Each successful block write is followed
                                // by SaveRegister.
                                ushort registerToWrite = (ushort)(m_LoadDefAddress + 32 * i);
                                result = protocolModBus.Write(s_dev_name, serviceModbusCfg, registerToWrite, regValues);
                                if (result != null && result.Success)
                                {
                                    result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                }
                            }
                        }
                        // The returned result is that of the last load processed. If the CT write
                        // failed, the CT outcome is returned instead, or a generic eWRITECMD
                        // result when that outcome is null.
                        if (ctWriteResult == null || !ctWriteResult.Success)
                        {
                            result = ctWriteResult ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, ServiceCommandError.eWRITECMD);
                        }
                    }
                    else
                    {
                        regValues = new ushort[1];
                        regValues[0] = 0x02;
                        // ServiceValue is replaced by the submitted value, and an OK result built
                        // from it, only after the command is written and saved. A failed
                        // SaveRegister returns its own result.
                        result = protocolModBus.Write(s_dev_name, serviceModbusCfg, 0x35E0, regValues);
                        if (result != null && result.Success)
                        {
                            result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                            if (result != null && result.Success)
                            {
                                ServiceValue = loadDefinition;
                                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                            }
                        }
                        else
                        {
                            result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, ServiceCommandError.eWRITECMD);
                        }
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, ServiceCommandError.eWRITECMD);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, ServiceCommandError.eWRITECMD);    
            }
            return result;
        }

        /// <summary>
        /// Fills registers 0 to 6, the name and registers 16 and 17, mirroring GetLoadValue and
        /// using the same version test as GetLoadName. In 32-byte mode, SetLoadName writes the name
        /// to the device immediately, before the caller writes the block, and name registers 8 to
        /// 15 are not set.
        /// </summary>
        protected virtual void SetLoadValue(ushort[] writeValuesRegs, CLoadDefinition load, ushort jbusVersion, ushort loadIndex, string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            writeValuesRegs[0] = (ushort)(load.IsEnabled ? 1 : 0);
            writeValuesRegs[1] = SetLoadType(load.LoadType);
            writeValuesRegs[2] = SetCTUsed(load.CT1);
            writeValuesRegs[3] = SetCTUsed(load.CT2);
            writeValuesRegs[4] = SetCTUsed(load.CT3);
            writeValuesRegs[5] = SetCTUsed(load.CT4);
            writeValuesRegs[6] = (ushort)load.NominalCurrent;
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
            {
                SetLoadName(load.LoadName, loadIndex, s_dev_name, protocolModBus, serviceModbusCfg);
            }
            else if (jbusVersion >= m_ExtendedNameJBusVersion)
            {
                // Each conversion asks for exactly as many words as are copied, 8 here and 4
                // below, matching the counts GetLoadName decodes.
                ushort[] name = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName, 8);
                writeValuesRegs[8] = name[0];
                writeValuesRegs[9] = name[1];
                writeValuesRegs[10] = name[2];
                writeValuesRegs[11] = name[3];
                writeValuesRegs[12] = name[4];
                writeValuesRegs[13] = name[5];
                writeValuesRegs[14] = name[6];
                writeValuesRegs[15] = name[7];
            }
            else
            {
                ushort[] partialname = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName, 4);
                writeValuesRegs[8] = partialname[0];
                writeValuesRegs[9] = partialname[1];
                writeValuesRegs[10] = partialname[2];
                writeValuesRegs[11] = partialname[3];
            }
            writeValuesRegs[16] = (ushort)load.Nature;
            writeValuesRegs[17] = (ushort)load.Usage;
        }

        /// <summary>
        /// Writes a 16-word name at m_Address32Byte + loadIndex * 16, the same stride
        /// ReadServiceForced reads, so index 2 goes to m_Address32Byte + 32. The write outcome
        /// stays local and is not returned, so WriteServiceForced's result does not reflect it.
        /// </summary>
        protected virtual void SetLoadName(string loadName, ushort loadIndex, string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            ushort address = (ushort)(m_Address32Byte + loadIndex * 16);
            ushort[] partialWriteValues = new ushort[16];
            ICmdResult result = null;

            ushort[] name = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(loadName, 16);

            for (int m = 0; m < 16; m++)
            {
                partialWriteValues[m] = name[m];
            }

            result = protocolModBus.Write(s_dev_name, serviceModbusCfg, address, partialWriteValues);
        }

        /// <summary>
        /// Inverse of GetCTUsed: CT11 and any unlisted value become 0xFF.
        /// </summary>
        protected ushort SetCTUsed(CTUsed value)
        {
            ushort ctUsed = 0xFF;
            switch (value)
            {
                case CTUsed.CT12:
                    ctUsed = 0x00;
                    break;
                case CTUsed.CT12k25:
                    ctUsed = 0x01;
                    break;
                case CTUsed.CT13:
                    ctUsed = 0x02;
                    break;
                case CTUsed.CT14:
                    ctUsed = 0x03;
                    break;
                case CTUsed.CT16:
                    ctUsed = 0x04;
                    break;
                case CTUsed.CT110:
                    ctUsed = 0x05;
                    break;
            }
            return ctUsed;
        }

        /// <summary>
        /// Inverse of GetLoadType: any unlisted value becomes 0, the UNKNOWN code.
        /// </summary>
        protected ushort SetLoadType(LoadType loadType)
        {
            ushort ldType = 0;
            switch (loadType)
            {
                case LoadType.UNKNOWN:
                    ldType = 0x00;
                    break;
                case LoadType.PUMP:
                    ldType = 0x01;
                    break;
                case LoadType.AIR_COND:
                    ldType = 0x02;
                    break;
                case LoadType.ELEVATOR:
                    ldType = 0x03;
                    break;
                case LoadType.LIGHTNING:
                    ldType = 0x04;
                    break;
                case LoadType.HEATING:
                    ldType = 0x05;
                    break;
                case LoadType.FANS:
                    ldType = 0x06;
                    break;
                case LoadType.MOTOR:
                    ldType = 0x07;
                    break;
                case LoadType.PACKAGED_UNIT:
                    ldType = 0x08;
                    break;
                case LoadType.COOLING_TOWER:
                    ldType = 0x09;
                    break;
                case LoadType.OTHER:
                    ldType = 0x0A;
                    break;
            }
            return ldType;
        }

        /// <summary>
        /// Inverse of GetVoltageAssociated: NONE and any unlisted value become 5.
        /// </summary>
        protected ushort SetVoltageAssociated(VoltageAssociation voltage)
        {
            ushort value = 0x05;
            switch(voltage)
            {
                case VoltageAssociation.U12:
                    value = 0x00;
                    break;
                case VoltageAssociation.U23:
                    value = 0x01;
                    break;
                case VoltageAssociation.U13:
                    value = 0x02;
                    break;
                case VoltageAssociation.U1N:
                    value = 0x03;
                    break;
                case VoltageAssociation.NONE:
                    value = 0x05;
                    break;
            }
            return value;
        }
    }
}
