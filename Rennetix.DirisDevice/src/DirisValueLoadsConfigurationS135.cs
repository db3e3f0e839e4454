/*
 * Reads and writes the per-load configuration of S135-family counters over ModBus. The XML node
 * supplies the register addresses and lengths. ReadServiceForced walks several register blocks to
 * build a CSectionContentLoadDefinitionB30 holding CT and load definitions, and WriteServiceForced
 * turns such a value back into register writes. Three CT words per load sit at m_Address, the load
 * definitions step by 33 words and the switch-breaker entries by 8; reading also uses six
 * computed-CT words and a 16-word name block per load. Writes start only after UnlockRegister
 * succeeds, and SaveRegister follows the successful writes. UpdateServiceValue does nothing, so
 * the service value changes only through these forced calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Rennetix.Services;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Loads Configuration object for S135/S136/S137/S138/S139 Counters
    /// </summary>
    public class DirisValueLoadsConfigurationS135 : DirisValueLoadsConfigurationB30
    {
        /// <summary>
        /// The XML must spell these attribute names exactly as the constants do, since they are
        /// looked up by exact name.
        /// </summary>
        protected const string XML_ATTR_SWITCHBREAKER_ADDRESS = "AdressSwitchBreaker";
        protected const string XML_ATTR_SWITCHBREAKER_LENGTH = "LengthSwitchBreaker";
        /// <summary>
        /// Start register of the switch-breaker entries; load i uses m_SwitchBreakerAddress + 8 * i
        /// on both read and write.
        /// </summary>
        protected UInt16 m_SwitchBreakerAddress;
        /// <summary>
        /// Words read per load from the switch-breaker entry; only word 0 is decoded, and writes
        /// always send a single word.
        /// </summary>
        protected UInt16 m_SwitchBreakerLength;
        #region Constructors
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">XML configuration node for value</param>
        public DirisValueLoadsConfigurationS135(XElement xml_node_param) : base(xml_node_param)
        {
            // These concrete types are what ReadServiceForced and WriteServiceForced cast to; any
            // other type would make those casts yield null.
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentLoadDefinitionB30();

            // With a null node, no field is changed here.
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_LOADDEF_ADDRESS);
                if (attr != null)
                {
                    // Every attribute below follows the same rule: a missing attribute leaves the
                    // field untouched, while a present but unparsable one, such as "abc" or
                    // "70000" (outside 0 to 65535), makes TryParse store 0 in the field.
                    if (!UInt16.TryParse(attr.Value, out m_LoadDefAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_LOADDEF_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_LoadDefLength))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_COMPUTEDCT_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_ComputedCTAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_COMPUTEDCT_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_ComputedCTLength))
                    {
                    }
                }
                else
                {
                }

                // m_NumberOfLoads drives every loop below; with 0 the read builds empty lists, and
                // the write sends a CT block of m_Length zero words and no load definitions.
                attr = xml_node_param.Attribute(XML_ATTR_NUMBEROFLOADS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_NumberOfLoads))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_EXTENDEDNAME_JBUSVERSION);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_ExtendedNameJBusVersion))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_NAME_32BYTE_JBUS_VERSION);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_Name32ByteJBusVersion))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_Length32Byte))
                    {
                    }
                }
                else
                {
                }

                // m_Address32Byte and m_Length32Byte locate the per-load name blocks, which
                // ReadServiceForced reads with a 16-word stride.
                attr = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_Address32Byte))
                    {
                    }
                }
                else
                {
                }

                // Only the two switch-breaker attribute names are declared in this class; the
                // other names come from outside it.
                attr = xml_node_param.Attribute(XML_ATTR_SWITCHBREAKER_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_SwitchBreakerAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_SWITCHBREAKER_LENGTH);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_SwitchBreakerLength))
                    {
                    }
                }
                else
                {
                }
            }
            else
            { }
        }

        #endregion Constructors
        #region Protected Methods
        /// <summary>
        /// Update the Service Value. Does Nothing.
        /// </summary>
        /// <param name="cacheParam">cacheParam</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //Nothing to do here!
        }
        #endregion
        #region Public Methods Read/Write       
        /// <summary>
        /// Read a service value from the Dirisprotocol.
        /// It UPDATES the service FORCED
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>a CmdResult Object</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocol = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadDefinitionB30 serviceValue = this.m_serviceValue as CSectionContentLoadDefinitionB30;

            //Read Network Nature Value
            UInt16[] readValueRegistersNature = protocol.ReadOperation(12288, 1);
            // Each null result from the network-nature, JBus-version, CT or computed-CT read ends
            // the method with the same -4 result.
            if (readValueRegistersNature != null)
            {
                // Only the low byte of the first register is kept before the enum cast; for
                // example, 0x0103 becomes 3.
                NetworkB30Type networkType = (NetworkB30Type)(Byte)readValueRegistersNature[0];

                //Read JBus Version Value
                UInt16[] readJBusVersionValue = protocol.ReadOperation(JBUS_VERSION_ADDRESS, 1);
                if (readJBusVersionValue != null)
                {
                    // The version is read once and handed to every GetLoadsValue call below.
                    UInt16 jbusVersion = readJBusVersionValue[0];

                    //Read from Unit the CT Values
                    UInt16[] readValueRegisters = protocol.ReadOperation(m_Address, m_Length);
                    //Read from Unit the Computed CT Values
                    UInt16[] readValueRegistersComputedCT = protocol.ReadOperation(m_ComputedCTAddress, m_ComputedCTLength);
                    //Read from Unit the Switching Kind
                    UInt16[] switchBreakerRegisters = protocol.ReadOperation(m_SwitchBreakerAddress, m_SwitchBreakerLength);

                    // m_Length must cover 3 * m_NumberOfLoads words and m_ComputedCTLength 6 *
                    // m_NumberOfLoads words, or the indexed reads below go out of range.
                    if (readValueRegisters != null && readValueRegistersComputedCT != null)
                    {
                        //Create the CT list and assign the protocol list of values
                        //Count from 1st register to NumberOfLoads * 3 register, step 3                        
                        List<CCTDefinition> l_ct = new List<CCTDefinition>();
                        List<string> des = new List<string>();

                        // Each load owns three consecutive words: current rating, direction (0
                        // means not inverted, any other value inverted) and voltage code. For load
                        // 2, i is 3, so CTNumber is 2 and words 3, 4 and 5 are used.
                        for (int i = 0; i < 3 * m_NumberOfLoads; i += 3)
                        {
                            CCTDefinition ct = new CCTDefinition();
                            ct.CTNumber = (i / 3) + 1;
                            ct.CurrentRating = (int)readValueRegisters[i];
                            ct.Direction = (readValueRegisters[i + 1] == 0) ? CTDirection.NotInverted : CTDirection.Inverted;
                            ct.VoltageAssociated = GetVoltageAssociated(readValueRegisters[i + 2]);
                            ct.NetworkType = networkType;
                            l_ct.Add(ct);
                        }

                        // The computed block has six words per load, matched to l_ct in order
                        // through v, and word i+1 of each group is not decoded. For load 2, i is
                        // 6, and words 6, 8, 9, 10 and 11 are used. ComputedCTUsed treats any
                        // nonzero value as Used, while IsCTAdapt requires exactly 1.
                        int v = 0;
                        for (int i = 0; i < 6 * m_NumberOfLoads; i += 6)
                        {
                            CCTDefinition ct = l_ct[v++];
                            ct.ComputedCTUsed = (readValueRegistersComputedCT[i] == 0) ? CTUsedComputed.NotUsed : CTUsedComputed.Used;
                            ct.CTPrimaryComputed = (int)readValueRegistersComputedCT[i + 2];
                            ct.IsCTAdapt = (readValueRegistersComputedCT[i + 3] == 1);
                            ct.DirectionComputed = (readValueRegistersComputedCT[i + 4] == 0) ? CTDirection.NotInverted : CTDirection.Inverted;
                            ct.VoltageAssociatedComputed = GetVoltageAssociated(readValueRegistersComputedCT[i + 5]);
                        }

                        // CTValues is stored before the name and load reads, so if one of those
                        // later fails, the service value already holds the new CT list while the
                        // method returns -4.
                        serviceValue.CTValues = l_ct;

                        // The names sit in 16-word blocks starting at m_Address32Byte, so load 3
                        // is read at m_Address32Byte + 32; des keeps them by load index for the
                        // loop below.
                        ushort device32ByteAddress = m_Address32Byte;

                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            readValueRegisters = protocol.ReadOperation(device32ByteAddress, m_Length32Byte);
                            if (readValueRegisters != null)
                            {
                                // The words are turned into text by the same helper that
                                // GetLoadsValue uses for the custom usage.
                                string name32Byte = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(readValueRegisters);
                                des.Add(name32Byte);
                                // The address moves on only after a successful read.
                                device32ByteAddress += 16;
                            }
                            else
                            {
                                // A failed name read stops the read with an error result.
                                return new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
                            }

                        }

                        List<CLoadDefinition> l_ld = new List<CLoadDefinition>();

                        // Load definitions step by 33 words and switch-breaker entries by 8, so
                        // load 3 reads m_LoadDefAddress + 66 and m_SwitchBreakerAddress + 16;
                        // WriteServiceForced uses the same strides.
                        UInt16 device32ByteLoadAddress = m_LoadDefAddress;
                        UInt16 deviceSwitchBreakerAddress = m_SwitchBreakerAddress;

                        for (int i = 0; i < m_NumberOfLoads; i++)
                        {
                            // A null load-definition read is passed on as it is; GetLoadsValue
                            // then returns a load left at its defaults.
                            readValueRegisters = protocol.ReadOperation(device32ByteLoadAddress, m_LoadDefLength);
                            switchBreakerRegisters = protocol.ReadOperation(deviceSwitchBreakerAddress, m_SwitchBreakerLength);
                            if (switchBreakerRegisters == null)
                            {
                                return new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
                            }

                            // des[i] and switchBreakerRegisters[0] hold data here, since failed
                            // reads return above.
                            CLoadDefinitionCountisDigiware cldigiware = GetLoadsValue(readValueRegisters, networkType, jbusVersion, des[i], switchBreakerRegisters[0]);
                            l_ld.Add(cldigiware);

                            device32ByteLoadAddress += 33;
                            deviceSwitchBreakerAddress += 8;
                        }

                        serviceValue.LoadValues = l_ld;

                        result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
                } 
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
            }
            return result;
        }

        /// <summary>
        /// Write the service value to the Device (Countis protocol).
        /// It UPDATES the service FORCED
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            // A value of any other type, or null, ends with -2 before the device is touched.
            CSectionContentLoadDefinitionB30 serviceVal = value as CSectionContentLoadDefinitionB30;

            if (serviceVal != null)
            {
                //Unlock register
                result = UnlockRegister(s_dev_name, service, value, protocol);

                // Unlocking must succeed first; on failure, a plain -2 result replaces the unlock
                // result. When IsApplyComputed is false, the CT, load and switching data are
                // written directly; otherwise only the recompute command is sent and saved.
                if (result != null && result.Success)
                {
                    //Countis Values
                    if (serviceVal.IsApplyComputed == false)
                    {
                        List<CCTDefinition> l_ct = new List<CCTDefinition>();
                        l_ct = serviceVal.CTValues;

                        // The buffer spans m_Length words, which must reach 3 * m_NumberOfLoads;
                        // load i fills words 3i to 3i+2, mirroring the read layout.
                        ushort[] writeValueRegisters = new ushort[m_Length];

                        //For each Load, compute the value and write
                        for (int i = 0; i < this.m_NumberOfLoads; i++)
                        {
                            // The CT for load i is found by CTNumber = i + 1, not by list
                            // position; with duplicates, the first match wins.
                            CCTDefinition ct = l_ct.Where(x => (x.CTNumber - 1) == i).FirstOrDefault();
                            if (ct != null)
                            {
                                writeValueRegisters[3 * i + 0] = (ushort)ct.CurrentRating;
                                writeValueRegisters[3 * i + 1] = (ushort)((ct.Direction == CTDirection.NotInverted) ? 0 : 1);
                                writeValueRegisters[3 * i + 2] = SetVoltageAssociated(ct.VoltageAssociated);
                            }
                            else
                            {
                                // A load with no matching CT gets the fixed values 16, 0 and 5
                                // rather than zeros.
                                writeValueRegisters[3 * i + 0] = 16;
                                writeValueRegisters[3 * i + 1] = 0;
                                writeValueRegisters[3 * i + 2] = 5;
                            }
                        }

                        //Write to the Device
                        result = protocolModBus.Write(s_dev_name, serviceModbusCfg, this.m_Address, writeValueRegisters);
                        // A failed CT write stops the method before any load definition is
                        // written, and a null result becomes -2.
                        if (result == null || !result.Success)
                        {
                            return result ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        }

                        //Write the Load Definitions
                        writeValueRegisters = new ushort[m_LoadDefLength];
                        // The load-definition buffer and this one-word buffer are reused across
                        // loads; words 6 to 14 of the load-definition buffer are never filled, so
                        // every load write sends zeros there.
                        ushort[] switchBreakerWrite = new ushort[1];
                        for (int i = 0; i < this.m_NumberOfLoads; i++)
                        {
                            // The JBus version is read again for every load; if that read returns
                            // null, the load is skipped without any write and the loop goes on.
                            ushort[] readValueRegisters = protocolModBus.ReadOperation(JBUS_VERSION_ADDRESS, 1);
                            if (readValueRegisters != null)
                            {
                                ushort jbusVersion = readValueRegisters[0];
                                // Loads are taken by list position, unlike the CT lookup by
                                // number, so LoadValues needs at least m_NumberOfLoads entries.
                                CLoadDefinitionCountisDigiware load = serviceVal.LoadValues.ElementAt(i) as CLoadDefinitionCountisDigiware;
                                if (load != null)
                                {
                                    SetLoadsValue(writeValueRegisters, jbusVersion, load, (ushort)i, s_dev_name, protocolModBus, serviceModbusCfg);
                                }

                                //Write to the Device
                                ushort loadDevAddress = (ushort)(m_LoadDefAddress + (33 * i));
                                // A failed load-definition write stops the write with its result.
                                result = protocolModBus.Write(s_dev_name, serviceModbusCfg, loadDevAddress, writeValueRegisters);
                                if (result == null || !result.Success)
                                {
                                    return result ?? new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                                }

                                //Write the Switching Kind
                                ushort switchBreakerAddress = (ushort)(m_SwitchBreakerAddress + (8 * i));
                                SetSwitchingKind(switchBreakerWrite, load.SwitchingKind);

                                //Write to the Device
                                result = protocolModBus.Write(s_dev_name, serviceModbusCfg, switchBreakerAddress, switchBreakerWrite);

                                // SaveRegister runs after every successful switching-kind write,
                                // so with three loads it can run three times; the method returns
                                // whatever the last step run left in result.
                                if (result != null && result.Success)
                                {
                                    //Save values to registers
                                    result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Recompute the CT Values, based on LOADS Values
                        ushort[] writeValueRegisters = new ushort[1];
                        // The recompute command writes 0x0002 to the fixed register 13792; no CT
                        // or load data is sent in this branch.
                        writeValueRegisters[0] = 0x0002;


                        //Write to the Device
                        result = protocolModBus.Write(s_dev_name, serviceModbusCfg, 13792, writeValueRegisters);

                        if (result != null && result.Success)
                        {
                            //Save values to registers
                            result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);

                            // Only this branch stores serviceVal as the new ServiceValue, and only
                            // after the save succeeds.
                            if (result != null && result.Success)
                            {
                                //Assing Service Value
                                this.ServiceValue = serviceVal;

                                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                            }
                        }
                        else
                        {
                            result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        }
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
            }

            return result;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Get an Loads Object from Countis Value
        /// </summary>
        /// <param name="jbusVersion"></param>
        /// <param name="regs"></param>
        /// <param name="network"></param>
        /// <returns></returns>
        private CLoadDefinitionCountisDigiware GetLoadsValue(UInt16[] regs, NetworkB30Type network, UInt16 jbusVersion, string name32Byte, UInt16 regsSwitchBreaker )
        {
            // Decodes one 33-word load-definition block; the name and the switching kind come from
            // separate reads passed in by the caller. If regs is null, the object is returned with
            // default values.
            CLoadDefinitionCountisDigiware v = new CLoadDefinitionCountisDigiware();
            if (regs != null)
            {
                // A load counts as enabled only when word 0 is exactly 1; words 6 to 14 are not
                // decoded.
                v.IsEnabled = (regs[0] == 1);
                v.LoadType = GetLoadType(regs[1]);
                v.CT1 = GetCTUsed(regs[2]);
                v.CT2 = GetCTUsed(regs[3]);
                v.CT3 = GetCTUsed(regs[4]);
                v.NominalCurrent = regs[5];
                v.Nature = regs[15];
                v.Usage = regs[16];
                v.LoadName = name32Byte;

                v.SwitchingKind = GetSwitchingKind(regsSwitchBreaker);

                v.NetworkType = network;

                //Get extra usage message
                ushort[] des = new ushort[16];
                // Words 17 to 32 hold the custom usage text, so regs needs at least 33 words.
                Array.Copy(regs, 17, des, 0, 16);
                v.CustomUsage = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(des);

                return v;
            }
            return v;
        }

        /// <summary>
        /// Get Regularized load values from Countis value
        /// </summary>
        /// <param name="writeValuesRegs"></param>
        /// <param name="jbusVersion"></param>
        /// <param name="load"></param>
        /// <param name="s_dev_name"></param>
        /// <param name="protocolModBus"></param>
        /// <param name="serviceModbusCfg"></param>
        private void SetLoadsValue(UInt16[] writeValuesRegs, UInt16 jbusVersion, CLoadDefinitionCountisDigiware load, UInt16 loadIndex, string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            // The same word positions that GetLoadsValue decodes are filled here, with the enabled
            // flag written as 1 or 0.
            writeValuesRegs[0] = (ushort)((load.IsEnabled) ? 1 : 0);
            writeValuesRegs[1] = SetLoadType(load.LoadType);
            writeValuesRegs[2] = SetCTUsed(load.CT1);
            writeValuesRegs[3] = SetCTUsed(load.CT2);
            writeValuesRegs[4] = SetCTUsed(load.CT3);
            writeValuesRegs[5] = (UInt16)load.NominalCurrent;
            writeValuesRegs[15] = (UInt16)load.Nature;
            writeValuesRegs[16] = (UInt16)load.Usage;

            //Set LoadName
            this.SetLoadName(load.LoadName, loadIndex, s_dev_name, protocolModBus, serviceModbusCfg);

            //Custom Usage
            ushort[] tt = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.CustomUsage, 16);
            // The helper is asked for 16 words, which fill words 17 to 32, the same span
            // GetLoadsValue copies out.
            writeValuesRegs[17] = tt[0];
            writeValuesRegs[18] = tt[1];
            writeValuesRegs[19] = tt[2];
            writeValuesRegs[20] = tt[3];
            writeValuesRegs[21] = tt[4];
            writeValuesRegs[22] = tt[5];
            writeValuesRegs[23] = tt[6];
            writeValuesRegs[24] = tt[7];
            writeValuesRegs[25] = tt[8];
            writeValuesRegs[26] = tt[9];
            writeValuesRegs[27] = tt[10];
            writeValuesRegs[28] = tt[11];
            writeValuesRegs[29] = tt[12];
            writeValuesRegs[30] = tt[13];
            writeValuesRegs[31] = tt[14];
            writeValuesRegs[32] = tt[15];
        }

        protected SwitchingKind GetSwitchingKind(UInt16 val)
        {
            // Device codes 0, 1, 3, 4 and 5 map to kinds; 2 and any other code fall back to
            // Buffered, so reading 2 and writing the value back sends 0.
            SwitchingKind retVal = SwitchingKind.Buffered;
            switch (val)
            {
                case 0:
                    retVal = SwitchingKind.Buffered;
                    break;
                case 1:
                    retVal = SwitchingKind.Direct;
                    break;
                case 3:
                    retVal = SwitchingKind.FootPedal;
                    break;
                case 4:
                    retVal = SwitchingKind.PalmPlate;
                    break;
                case 5:
                    retVal = SwitchingKind.HeavyLoad;
                    break;
            }
            return retVal;
        }

        protected void SetSwitchingKind(ushort[] switchBreakerWrite, SwitchingKind switchingKind)
        {
            // This is the inverse of GetSwitchingKind; a kind outside the five cases leaves val at
            // 0, the Buffered code. Only word 0 of the buffer is set.
            UInt16 val = 0;
            switch (switchingKind)
            {
                case SwitchingKind.Buffered:
                    val = 0;
                    break;
                case SwitchingKind.Direct:
                    val = 1;
                    break;
                case SwitchingKind.FootPedal:
                    val = 3;
                    break;
                case SwitchingKind.PalmPlate:
                    val = 4;
                    break;
                case SwitchingKind.HeavyLoad:
                    val = 5;
                    break;
            } 
            switchBreakerWrite[0] = val;
        }

        #endregion
    }
}
