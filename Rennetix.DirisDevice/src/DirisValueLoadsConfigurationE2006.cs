/*
 * Reads and writes a load configuration over Modbus: CT settings, computed CT settings, feeder
 * records and load records. The constructor reads six more register addresses, lengths and strides
 * from XML attributes, after the base constructor has run on the same node. ReadServiceForced
 * first reads a network-type word and a version word. It then builds one CCTE2006Definition per
 * load from the CT, CTA and computed-CT blocks, and one feeder record and one load record per load
 * through GetFeederValue and GetLoadValue. WriteServiceForced unlocks, then writes feeder and load
 * records in turn, each followed by SaveRegister; SetFeederValue and SetLoadValue lay out the same
 * words the read helpers decode.
 */
using Ixvetia.Framework.Extension;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueLoadsConfigurationE2006 : DirisValueLoadsConfigurationB30
    {
        /// <summary>
        /// LengthLoadOffset names the register step from one load record to the next, not a record
        /// length.
        /// </summary>
        protected const string XML_ATTR_LOADDEF_OFFSET = "LengthLoadOffset";
        protected const string XML_ATTR_FEEDER_ADDRESS = "FeederAddress";
        protected const string XML_ATTR_FEEDER_LENGTH = "FeederLength";
        /// <summary>
        /// FeederOffset is the register step between consecutive feeder records, in both reading
        /// and writing.
        /// </summary>
        protected const string XML_ATTR_FEEDER_OFFSET = "FeederOffset";
        /// <summary>
        /// Start address and word count of the CTA block, read per CT and per record.
        /// </summary>
        protected const string XML_ATTR_FEEDER_CTA_ADDRESS = "ctaAddress";
        protected const string XML_ATTR_FEEDER_CTA_LENGTH = "ctaLength";

        /// <summary>
        /// Each of these stays 0 when its attribute is missing or does not parse, and all six stay
        /// 0 when the node is null.
        /// </summary>
        protected ushort m_FeederOffset;
        protected ushort m_ctaAddress;
        /// <summary>
        /// Used as the word count of each CTA read and as the CTA address step in the feeder and
        /// load loops, while the CT loop steps by 4 instead.
        /// </summary>
        protected ushort m_ctaLength;
        protected ushort m_FeederAddress;
        protected ushort m_FeederLength;
        protected ushort m_LengthLoadOffset;        

        public DirisValueLoadsConfigurationE2006(XElement xml_node_param) : base(xml_node_param) 
        {
            if (xml_node_param != null)
            {
                XAttribute oAddressAttribut = xml_node_param.Attribute(XML_ATTR_LOADDEF_OFFSET);
                if (oAddressAttribut != null)
                {
                    // TryParse writes 0 to the field when it fails, so a non-numeric, negative or
                    // above-65535 value ends as 0, the same as a missing attribute.
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_LengthLoadOffset))
                    {
                    }
                }
                else
                {
                }
                // GetFeederValue and SetFeederValue index words 0 to 17, so FeederLength must be
                // at least 18.
                oAddressAttribut = xml_node_param.Attribute(XML_ATTR_FEEDER_ADDRESS);
                if (oAddressAttribut != null)
                {
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_FeederAddress))
                    {
                    }
                }
                else
                {
                }
                oAddressAttribut = xml_node_param.Attribute(XML_ATTR_FEEDER_LENGTH);
                if (oAddressAttribut != null)
                {
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_FeederLength))
                    {
                    }
                }
                else
                {
                }
                oAddressAttribut = xml_node_param.Attribute(XML_ATTR_FEEDER_OFFSET);
                if (oAddressAttribut != null)
                {
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_FeederOffset))
                    {
                    }
                }
                else
                {
                }
                // The CT loop in ReadServiceForced reads words 0 to 2 of each CTA record, so
                // ctaLength must be at least 3.
                oAddressAttribut = xml_node_param.Attribute(XML_ATTR_FEEDER_CTA_ADDRESS);
                if (oAddressAttribut != null)
                {
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_ctaAddress))
                    {
                    }
                }
                else
                {
                }
                oAddressAttribut = xml_node_param.Attribute(XML_ATTR_FEEDER_CTA_LENGTH);
                if (oAddressAttribut != null)
                {
                    if (!ushort.TryParse(oAddressAttribut.Value, out m_ctaLength))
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
        }       

        // CTDefinition Read

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult oResult = null;

            ushort[] oRawData;
            ushort[] oFeederData;
            ushort[] oCtaData;
            ushort[] oComputedCt;
            // Protocol must be a ProtocolModBus and m_serviceValue a
            // CSectionContentLoadDefinitionB30, because both casts are used without a null check.
            ProtocolModBus.ProtocolModBus oModbus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadDefinitionB30 paramValue = m_serviceValue as CSectionContentLoadDefinitionB30;
            // Register 4096 holds the network type, which is copied onto every CT record.
            oRawData = oModbus.ReadOperation(4096, 1, null);

            if (oRawData != null)
            {
                NetworkB30Type networkType = (NetworkB30Type)oRawData[0];
                // A failed version read ends with the same error result as a failed network-type
                // read.
                oRawData = oModbus.ReadOperation(JBUS_VERSION_ADDRESS, 1, null);

                if (oRawData != null)
                {
                    var jbusVersion = oRawData[0];
                    // Bulk reads of the CT, feeder, CTA and computed-CT blocks. Only the CT, CTA
                    // and computed-CT results are checked below, and the feeder and CTA blocks are
                    // read again per record later.
                    oRawData = oModbus.ReadOperation(m_Address, m_Length, null);
                    oFeederData = oModbus.ReadOperation(m_FeederAddress, m_FeederLength, null);
                    oCtaData = oModbus.ReadOperation(m_ctaAddress, m_ctaLength, null);
                    oComputedCt = oModbus.ReadOperation(m_ComputedCTAddress, m_ComputedCTLength, null);

                    // oRawData needs at least 3 words per load and oComputedCt at least 6, or the
                    // loops below throw IndexOutOfRangeException.
                    if (oRawData != null && oComputedCt != null && oCtaData != null)
                    {
                        CCTE2006Definition oCTValue;
                        List<CCTDefinition> oEltList = new List<CCTDefinition>();

                        int ctaIndex = 0;
                        // Each load takes three CT words: current rating, direction (0 gives
                        // source_bus, any other value charge_bus) and a voltage code. For the
                        // second load i is 3, so CTNumber is 2 and words 3, 4 and 5 are used.
                        for (int i = 0; i < 3 * m_NumberOfLoads;)
                        {
                            oCTValue = new CCTE2006Definition();
                            oCTValue.CTNumber = (i / 3) + 1;
                            oCTValue.CurrentRating = (int)oRawData[i];
                            oCTValue.Direction = oRawData[i + 1] == 0 ? CTDirection.source_bus : CTDirection.charge_bus;                           
                            oCTValue.VoltageAssociated = GetVoltageAssociated(oRawData[i + 2]);
                            oCTValue.NetworkType = networkType;

                            // Each CT re-reads its own CTA record, stepping 4 registers per CT
                            // whatever m_ctaLength is, so the third CT reads from m_ctaAddress +
                            // 8. A failed read leaves the CTA fields at their defaults, and the
                            // record is still added.
                            oCtaData = oModbus.ReadOperation((ushort)(m_ctaAddress + ctaIndex), m_ctaLength, null);
                            ctaIndex += 4;
                            if (oCtaData != null)
                            {
                                oCTValue.IsRennetix = oCtaData[0] == 1;
                                oCTValue.SpiresNumber = (int)oCtaData[1];
                                oCTValue.RL = (int)oCtaData[2];
                            }

                            oEltList.Add(oCTValue);
                            i += 3;
                        }

                        // Computed
                        int j = 0;
                        // Computed data takes six words per load and is merged into the records
                        // already in oEltList, in the same order; word 1 of each group is not
                        // read. For the second load i is 6, so words 6, 8, 9, 10 and 11 are used.
                        for (int i = 0; i < 6 * m_NumberOfLoads;)
                        {
                            // The cast holds because every entry was created above as a
                            // CCTE2006Definition.
                            oCTValue = (CCTE2006Definition)oEltList[j++];
                            oCTValue.ComputedCTUsed = oComputedCt[i] == 0 ? CTUsedComputed.NOT_USED : CTUsedComputed.USED;
                            oCTValue.CTPrimaryComputed = (int)oComputedCt[i + 2];
                            oCTValue.IsCTAdapt = oComputedCt[i + 3] == 1 ? true : false;
                            oCTValue.DirectionComputed = oComputedCt[i + 4] == 0 ? CTDirection.source_bus : CTDirection.charge_bus;
                            oCTValue.VoltageAssociatedComputed = GetVoltageAssociated(oComputedCt[i + 5]);
                            i += 6;
                        }
                        paramValue.CTValues = oEltList;

                        List<CLoadDefinition> oEltLoadList = new List<CLoadDefinition>();

                        // All feeders go into the list first and then all loads. With N loads,
                        // feeders sit at indices 0 to N-1 and loads at N to 2N-1;
                        // WriteServiceForced splits them again by FLMode.
                        ushort offsetLoad = m_LoadDefAddress;
                        ushort offsetFeeder = m_FeederAddress;
                        ushort offsetCtaFeeder = m_ctaAddress;
                        ushort offsetCta = m_ctaAddress;

                        for (int i = 1; i <= m_NumberOfLoads; i++)
                        {
                            // Feeder records lie m_FeederOffset registers apart, so with an offset
                            // of 20 the third feeder is read at m_FeederAddress + 40. A failed
                            // read gives a default record from GetFeederValue, which is still
                            // added.
                            oFeederData = oModbus.ReadOperation(offsetFeeder, m_FeederLength, null);
                            oCtaData = oModbus.ReadOperation(offsetCtaFeeder, m_ctaLength, null);
                            CFeederIsomDefinition oFeederDefinition = GetFeederValue(oFeederData, networkType, i);
                            oEltLoadList.Add(oFeederDefinition);

                            offsetFeeder += m_FeederOffset;
                            offsetCtaFeeder += m_ctaLength;
                        }

                        for (int i = 1; i <= m_NumberOfLoads; i++)
                        {
                            // Load records lie m_LengthLoadOffset registers apart and are each
                            // m_LoadDefLength words, at least 26 for GetLoadValue.
                            oRawData = oModbus.ReadOperation(offsetLoad, m_LoadDefLength, null);
                            oCtaData = oModbus.ReadOperation(offsetCta, m_ctaLength, null);
                            CFeederIsomDefinition oLoadDefinition = GetLoadValue(oRawData, networkType, i);
                            oEltLoadList.Add(oLoadDefinition);

                            offsetLoad += m_LengthLoadOffset;
                            offsetCta += m_ctaLength;
                        }

                        paramValue.LoadValues = oEltLoadList;
                        oResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        // A failure of any of the three checked block reads gives this same error.
                        oResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)LOG_TYPE.RS_CMD_INVALID, String.Format("Unable to read the data"));
                    }
                }
                else
                {
                    oResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)LOG_TYPE.RS_CMD_INVALID, String.Format("Unable to read the data"));
                }
            }
            else
            {
                oResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)LOG_TYPE.RS_CMD_INVALID, String.Format("Unable to read the data"));
            }

            return oResult;
        }

        /// <summary>
        /// Decodes one feeder record: word 0 is 1 when enabled, word 1 is the usage and words 2 to
        /// 17 are the name. The 1-based feeder number is cast straight to CTUsed for CT1, and the
        /// other three CTs are set unused. A null array yields a default-constructed record.
        /// </summary>
        protected CFeederIsomDefinition GetFeederValue(ushort[] regsFeeders, NetworkB30Type network, int occurence)
        {
            CFeederIsomDefinition oFeederValue = new CFeederIsomDefinition();
            ushort[] oName = new ushort[16];
            if (regsFeeders != null)
            {
                bool isEnabled = regsFeeders[0] == 1;
                oFeederValue.FLMode = FeederLoadMode.FEEDER;
                oFeederValue.IsEnabled = isEnabled;
                oFeederValue.Usage = regsFeeders[1];
                Array.Copy(regsFeeders, 2, oName, 0, 16);
                oFeederValue.LoadName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(oName);
                oFeederValue.CT1 = (CTUsed)occurence;
                oFeederValue.CT2 = CTUsed.NOT_USED;
                oFeederValue.CT3 = CTUsed.NOT_USED;
                oFeederValue.CT4 = CTUsed.NOT_USED;
                oFeederValue.LoadType = LoadType.MONO;
                oFeederValue.NetworkType = NetworkB30Type.NET_3LV;
            }
            return oFeederValue;
        }

        /// <summary>
        /// Decodes one load record of at least 26 words: word 0 enabled, 1 load type, 2 to 5 the
        /// four CT codes, 6 nominal current, 8 nature, 9 usage and 10 to 25 the name. A null array
        /// yields a default-constructed record.
        /// </summary>
        protected CFeederIsomDefinition GetLoadValue(ushort[] regsLoads, NetworkB30Type network, int occurence)
        {
            CFeederIsomDefinition oFeederValue = new CFeederIsomDefinition();

            if (regsLoads != null)
            {
                oFeederValue.IsEnabled = regsLoads[0] == 1;
                oFeederValue.LoadType = GetLoadType(regsLoads[1]);
                oFeederValue.CT1 = GetCTUsed(regsLoads[2]);
                oFeederValue.CT2 = GetCTUsed(regsLoads[3]);
                oFeederValue.CT3 = GetCTUsed(regsLoads[4]);
                oFeederValue.CT4 = GetCTUsed(regsLoads[5]);
                oFeederValue.NominalCurrent = (int)regsLoads[6];
                // 7 = reserved
                oFeederValue.Nature = (int)regsLoads[8];
                oFeederValue.Usage = (int)regsLoads[9];
                ushort[] name = new ushort[16];
                Array.Copy(regsLoads, 10, name, 0, 16);
                oFeederValue.LoadName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(name);
                oFeederValue.NetworkType = network;
                oFeederValue.FLMode = FeederLoadMode.LOAD;
            }
            return oFeederValue;
        }

        /// <summary>
        /// Codes 0 to 6 each map to their own association, while 7, 8 and anything above 8 all give
        /// VALUE_NONE.
        /// </summary>
        private VoltageAssociation GetVoltageAssociated(ushort val)
        {
            VoltageAssociation result = VoltageAssociation.VALUE_NONE;
            switch (val)
            {
                case 0: result = VoltageAssociation.VALUE_V1_V12;
                    break;
                case 1: result = VoltageAssociation.VALUE_V2_V23;
                    break;
                case 2: result = VoltageAssociation.VALUE_V3_V31;
                    break;
                case 3: result = VoltageAssociation.VALUE_V1;
                    break;
                case 4: result = VoltageAssociation.VALUE_V2;
                    break;
                case 5: result = VoltageAssociation.VALUE_V3;
                    break;
                case 6: result = VoltageAssociation.VALUE_V4;
                    break;
                case 8: result = VoltageAssociation.VALUE_NONE;
                    break;
            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult oResult = null;

            // protocol must be a ProtocolModBus, and service must be a ServiceModBusCfg even when
            // the value is rejected, because both casts are used without a null check.
            ProtocolModBus.ProtocolModBus oModbus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg oServiceModbus = service as ServiceModBusCfg;
            CSectionContentLoadDefinitionB30 valueToWrite = value as CSectionContentLoadDefinitionB30;

            if (valueToWrite != null)
            {
                // A failed unlock returns RS_SEND_INVALID_COMMAND and writes nothing.
                oResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (oResult != null && oResult.Success == true)
                {
                    // When IsApplyComputed is true, the successful unlock result is returned and
                    // nothing else is written.
                    if (valueToWrite.IsApplyComputed == false)
                    {
                        // Both buffers are reused for every record. Word 7 of the load buffer is
                        // never set and stays 0, as do any words past 17 or 25. m_FeederLength
                        // must be at least 18 and m_LoadDefLength at least 26, or the setters
                        // throw.
                        ushort[] oLoadDefinition = new ushort[m_LoadDefLength];
                        ushort[] oFeederDefinition = new ushort[m_FeederLength];
                        // Splits the list back into feeders and loads by FLMode and keeps their
                        // order; every entry must be a CFeederIsomDefinition, or Cast throws when
                        // ToList runs.
                        var lstFeederValue = (from item in valueToWrite.LoadValues.Cast<CFeederIsomDefinition>()
                                              where item.FLMode == FeederLoadMode.FEEDER
                                              select item).ToList();

                        var lstLoadValue = (from item in valueToWrite.LoadValues.Cast<CFeederIsomDefinition>()
                                              where item.FLMode == FeederLoadMode.LOAD
                                              select item).ToList();

                        int c = 0, j = 0;
                        bool bFailed = false;
                        ICmdResult oFailure = null;
                        int countFeeders = lstFeederValue.Count();
                        int countLoads = lstLoadValue.Count();

                        // Writes feeder k and then load k for each k below m_NumberOfLoads. The
                        // counters close a branch once its list runs out, so ElementAt stays in
                        // range; entries beyond m_NumberOfLoads are not written, and a failure
                        // does not stop the loop.
                        for (int occurence = 0; occurence < m_NumberOfLoads; occurence++)
                        {
                            if (countFeeders != 0)
                            {
                                CFeederIsomDefinition feeder = lstFeederValue.ElementAt(occurence);
                                SetFeederValue(oFeederDefinition, feeder, (ushort)occurence);
                                // While feeders remain, c equals occurence, so with an offset of
                                // 20 the feeder at index 2 goes to m_FeederAddress + 40.
                                ushort addressFeeder = (ushort)(m_FeederAddress + m_FeederOffset * c);
                                // Every write overwrites oResult; the first failed write or save
                                // is kept and returned.
                                oResult = oModbus.Write(s_dev_name, oServiceModbus, addressFeeder, oFeederDefinition);

                                if (oResult != null && oResult.Success == true)
                                {
                                    oResult = SaveRegister(s_dev_name, oServiceModbus, value, protocol);
                                }

                                if (!bFailed && (oResult == null || oResult.Success != true))
                                {
                                    bFailed = true;
                                    oFailure = oResult;
                                }

                                countFeeders--;
                                c++;
                            }
                            
                            if (countLoads != 0)
                            {
                                CFeederIsomDefinition load = lstLoadValue.ElementAt(occurence);
                                SetLoadValue(oLoadDefinition, load, (ushort)occurence);
                                // With a base of 1000 and a step of 30, the third load (j = 2)
                                // goes to 1060. The ushort cast truncates sums above 65535 unless
                                // checked arithmetic is on.
                                ushort offset = (ushort)(m_LoadDefAddress + m_LengthLoadOffset * j);
                                oResult = oModbus.Write(s_dev_name, oServiceModbus, offset, oLoadDefinition);

                                if (oResult != null && oResult.Success == true)
                                {
                                    oResult = SaveRegister(s_dev_name, oServiceModbus, value, protocol);
                                }

                                if (!bFailed && (oResult == null || oResult.Success != true))
                                {
                                    bFailed = true;
                                    oFailure = oResult;
                                }

                                countLoads--;
                                j++;
                            }
                        }                       

                        // With no failure, the result is that of the last write or save, or the
                        // unlock result when nothing was written.
                        if (bFailed)
                        {
                            oResult = oFailure;
                        }
                    }
                }
                else
                {
                    oResult = new CmdResult(s_dev_name, oServiceModbus.ServiceName, (int)LOG_TYPE.RS_SEND_INVALID_COMMAND);
                }
            }
            else
            {
                // A value of another type is rejected before any unlock is tried.
                oResult = new CmdResult(s_dev_name, oServiceModbus.ServiceName, (int)LOG_TYPE.RS_SEND_INVALID_COMMAND);
            }

            return oResult;
        }

        /// <summary>
        /// Encodes a feeder record in the layout GetFeederValue reads: enabled as 1 or 0, the
        /// usage, then the name as 16 words from GetWordsReverseValueFromString, the counterpart of
        /// the decoder used on read. The index argument plays no part.
        /// </summary>
        protected void SetFeederValue(ushort[] writeRegsFeeder, CFeederIsomDefinition feederLoad, ushort index)
        {
            writeRegsFeeder[0] = (ushort)(feederLoad.IsEnabled ? 1 : 0);           
            writeRegsFeeder[1] = (ushort)feederLoad.Usage;
            
            ushort[] tmp = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(feederLoad.LoadName, 16);
            writeRegsFeeder[2] = tmp[0];
            writeRegsFeeder[3] = tmp[1];
            writeRegsFeeder[4] = tmp[2];
            writeRegsFeeder[5] = tmp[3];
            writeRegsFeeder[6] = tmp[4];
            writeRegsFeeder[7] = tmp[5];
            writeRegsFeeder[8] = tmp[6];
            writeRegsFeeder[9] = tmp[7];
            writeRegsFeeder[10] = tmp[8];
            writeRegsFeeder[11] = tmp[9];
            writeRegsFeeder[12] = tmp[10];
            writeRegsFeeder[13] = tmp[11];
            writeRegsFeeder[14] = tmp[12];
            writeRegsFeeder[15] = tmp[13];
            writeRegsFeeder[16] = tmp[14];
            writeRegsFeeder[17] = tmp[15];
        }

        /// <summary>
        /// Encodes a load record in the layout GetLoadValue reads, with the type and CT codes
        /// converted by SetLoadType and SetCTUsed. Word 7 keeps whatever the buffer holds, and the
        /// index argument plays no part.
        /// </summary>
        protected void SetLoadValue(ushort[] writeRegsLoad, CFeederIsomDefinition feederLoad, ushort index)
        {
            writeRegsLoad[0] = (ushort)(feederLoad.IsEnabled ? 1 : 0);
            writeRegsLoad[1] = SetLoadType(feederLoad.LoadType);
            writeRegsLoad[2] = SetCTUsed(feederLoad.CT1);
            writeRegsLoad[3] = SetCTUsed(feederLoad.CT2);
            writeRegsLoad[4] = SetCTUsed(feederLoad.CT3);
            writeRegsLoad[5] = SetCTUsed(feederLoad.CT4);
            writeRegsLoad[6] = (ushort)feederLoad.NominalCurrent;
            writeRegsLoad[8] = (ushort)feederLoad.Nature;
            writeRegsLoad[9] = (ushort)feederLoad.Usage;
            ushort[] tmp = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(feederLoad.LoadName, 16);
            writeRegsLoad[10] = tmp[0];
            writeRegsLoad[11] = tmp[1];
            writeRegsLoad[12] = tmp[2];
            writeRegsLoad[13] = tmp[3];
            writeRegsLoad[14] = tmp[4];
            writeRegsLoad[15] = tmp[5];
            writeRegsLoad[16] = tmp[6];
            writeRegsLoad[17] = tmp[7];
            writeRegsLoad[18] = tmp[8];
            writeRegsLoad[19] = tmp[9];
            writeRegsLoad[20] = tmp[10];
            writeRegsLoad[21] = tmp[11];
            writeRegsLoad[22] = tmp[12];
            writeRegsLoad[23] = tmp[13];
            writeRegsLoad[24] = tmp[14];
            writeRegsLoad[25] = tmp[15];
        }               
    }
}
