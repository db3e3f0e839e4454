/*
 * Reads and writes the value-recording configuration: which measurements are logged for the
 * network and for each load. Each recorded point takes three registers: two words hold a
 * measurement ID that ServiceIdDictionary maps to and from a name, and the third holds the load
 * index. The read builds one CValueRecording for the network (LoadNumber 0) and one per load,
 * fills them from the network block and the load block, then reads the log size. The write follows
 * the same layout, pads unused slots with 0xFFFF, and writes the network block before the load
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    //
    // 摘要:
    //     CDirisValueValuesRecordingConfiguration 的实现
    public class DirisValueValuesRecordingConfigurationU30 : DirisValueValuesRecordingConfigurationB30
    {
        protected const string XML_ATTR_ADDRESSNETWORK = "AddressNetwork";
        protected const string XML_ATTR_LENGTHNETWORK = "LengthNetwork";
        protected const string XML_ATTR_MAXPOINTNETWORK = "MaxPointNetwork";

        /// <summary>
        /// Number of three-register points read from the network block. It stays 0 when the
        /// attribute is missing or invalid, and then no network measurement is read.
        /// </summary>
        protected UInt16 m_MaxPointNetwork;
        protected UInt16 m_AddressNetwork;
        protected UInt16 m_LengthNetwork;



        public DirisValueValuesRecordingConfigurationU30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // A null node or missing attributes leave all three network fields at 0; an unparsable
            // value also gives 0.
            if (xml_node_param != null)
            {
                XAttribute attribute = xml_node_param.Attribute(XML_ATTR_ADDRESSNETWORK);
                if (attribute != null)
                {
                    if (!UInt16.TryParse(attribute.Value, out this.m_AddressNetwork))
                    {
                    }
                }
                else
                {
                }

                attribute = xml_node_param.Attribute(XML_ATTR_LENGTHNETWORK);
                if (attribute != null)
                {
                    if (!UInt16.TryParse(attribute.Value, out this.m_LengthNetwork))
                    {
                    }
                }
                else
                {
                }




                attribute = xml_node_param.Attribute(XML_ATTR_MAXPOINTNETWORK);
                if (attribute != null)
                {
                    if (!UInt16.TryParse(attribute.Value, out this.m_MaxPointNetwork))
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

        /// <summary>
        /// 读参数
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ProtocolModBus.ProtocolModBus protoColModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentValuesRecording serviceValue = m_serviceValue as CSectionContentValuesRecording;

            // MaxPoints is set before any read, so it is filled even when the result is an error.
            serviceValue.MaxPoints = m_MaxPoints;
            // The network and per-load reads decide success; a failed log size read still produces
            // an OK result with partial data.
            ushort[] regs = protoColModBus.ReadOperation(this.m_AddressNetwork, this.m_LengthNetwork);
            if (regs != null)
            {
                List<CValueRecording> vRecordings = new List<CValueRecording>();
                // The network record is always marked used. Load records start unused until a
                // measurement is assigned to them.
                CValueRecording networkValueRecording = new CValueRecording() { LoadNumber = 0, LoadName = "Network", IsLoadUsed = true };
                vRecordings.Add(networkValueRecording);
                // Load records are numbered from 1 to m_NumberOfLoads; index 0 is kept for the
                // network.
                for (int i = 1; i <= m_NumberOfLoads; i++)
                {
                    CValueRecording loadValueRecording = new CValueRecording() { LoadNumber = i, LoadName = string.Format("Load {0}", i.ToString()), IsLoadUsed = false };
                    vRecordings.Add(loadValueRecording);
                }

                // Point i uses regs[3i] and regs[3i+1]; for example, point 2 reads regs[6] and
                // regs[7]. The third word of a network point is ignored on read.
                for (int i = 0; i < m_MaxPointNetwork; i++)
                {
                    var val = new TwoWordsModBusValue(regs[(3 * i) + 0], regs[(3 * i) + 1]);

                    int idVal = (int)val.DoubleValue;
                    string readVal = ServiceIdDictionary.GetInstance().GetNameFromId(idVal);

                    CValueRecording networkValRec = vRecordings.Where(p => p.LoadNumber == 0).FirstOrDefault();
                    // IDs that map to no name, including empty 0xFFFF slots, are skipped.
                    if (networkValRec != null && !string.IsNullOrEmpty(readVal))
                    {
                        networkValRec.MeasurementValues.Add(readVal);
                        networkValRec.IsLoadUsed = true;
                    }
                }



                // The load block uses the base class's address, length and m_MaxPoints.
                regs = protoColModBus.ReadOperation(this.m_Address, this.m_Length);

                if (regs != null)
                {
                    for (int i = 0; i < m_MaxPoints; i++)
                    {
                        var val = new TwoWordsModBusValue(regs[(3 * i) + 0], regs[(3 * i) + 1]);
                        int idVal = (int)val.DoubleValue;
                        string readValue = ServiceIdDictionary.GetInstance().GetNameFromId(idVal);

                        // The third word is a 0-based load index: 0 selects LoadNumber 1, 1
                        // selects LoadNumber 2. The network record gives -1 and can never match,
                        // and indexes with no matching load are dropped.
                        CValueRecording loadValueRec = vRecordings.Where(p => (p.LoadNumber - 1) == regs[(3 * i) + 2]).FirstOrDefault();
                        if (loadValueRec != null && !string.IsNullOrEmpty(readValue))
                        {
                            loadValueRec.MeasurementValues.Add(readValue);
                            loadValueRec.IsLoadUsed = true;
                        }
                    }
                }
                else
                {
                    // Returns early, so ValueRecordings keeps its previous content even though
                    // MaxPoints is already updated.
                    return new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, "Unable to read the data");
                }


                // Assigned only once both blocks have been read.
                serviceValue.ValueRecordings = vRecordings;

                regs = protoColModBus.ReadOperation(this.m_AddressLogSize, this.m_LengthLogSize);

                if (regs != null)
                {
                    // The log size is two words combined into one value.
                    serviceValue.LogSize = (int)new TwoWordsModBusValue(regs[0], regs[1]).DoubleValue;
                }
                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // A failed network block read stops everything, and no other block is read.
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, "Unable to read the data");
            }
            return cmdResult;
        }

        /// <summary>
        /// 写参数
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] sendArr;

            ProtocolModBus.ProtocolModBus protoColModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;
            CSectionContentValuesRecording serviceValue = value as CSectionContentValuesRecording;

            if (serviceValue != null)
            {
                // If unlock fails, its result is returned and nothing is written.
                cmdResult = this.UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    // Every slot starts as 0xFFFF, so unused slots are written as empty points.
                    sendArr = new ushort[m_LengthNetwork];
                    for (int i = 0; i < sendArr.Length; i++)
                    {
                        sendArr[i] = 0xFFFF;
                    }
                    var networkValRec = serviceValue.ValueRecordings;
                    int indexOfSendArr = 0;
                    // Only the first record with LoadNumber 0 is used as the network record.
                    CValueRecording valueRec = networkValRec.Where(x => x.LoadNumber == 0).FirstOrDefault();
                    for (int i = 0; i < valueRec.MeasurementValues.Count; i++)
                    {
                        string readVal = valueRec.MeasurementValues[i];
                        if (!string.IsNullOrEmpty(readVal))
                        {
                            // Each measurement needs three words. For example, with
                            // m_LengthNetwork 9 the fourth measurement returns -2 before anything
                            // is written.
                            if (indexOfSendArr + 3 > sendArr.Length)
                            {
                                return new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
                            }
                            int idVal = ServiceIdDictionary.GetInstance().GetIdFromName(readVal);
                            ushort[] array = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(idVal);
                            sendArr[indexOfSendArr] = array[0];
                            sendArr[indexOfSendArr + 1] = array[1];
                            // The third word of a network point is always 0.
                            sendArr[indexOfSendArr + 2] = 0;
                            indexOfSendArr = indexOfSendArr + 3;
                        }
                    }
                    // The whole buffer is written, including the 0xFFFF padding, so points left
                    // over from earlier on the device are cleared.
                    cmdResult = protoColModBus.Write(s_dev_name, serviceModBus, m_AddressNetwork, sendArr);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        indexOfSendArr = 0;

                        sendArr = new ushort[m_Length];
                        for (int i = 0; i < sendArr.Length; i++)
                        {
                            sendArr[i] = 0xFFFF;
                        }

                        // All loads share one buffer, packed in list order, so later loads follow
                        // right after earlier ones.
                        var loadValRec = from p in networkValRec
                                         where p.LoadNumber > 0
                                         select p;
                        foreach (CValueRecording loadValeval in loadValRec)
                        {
                            for (int i = 0; i < loadValeval.MeasurementValues.Count; i++)
                            {
                                string readVal = loadValeval.MeasurementValues[i];
                                if (!string.IsNullOrEmpty(readVal))
                                {
                                    if (indexOfSendArr + 3 > sendArr.Length)
                                    {
                                        // Overflow here returns -2 after the network block has
                                        // already been written.
                                        return new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
                                    }
                                    int idVal = ServiceIdDictionary.GetInstance().GetIdFromName(readVal);
                                    ushort[] array = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(idVal);
                                    sendArr[indexOfSendArr] = array[0];
                                    sendArr[indexOfSendArr + 1] = array[1];
                                    // Stores the 0-based load index, the reverse of the match used
                                    // in ReadServiceForced.
                                    sendArr[indexOfSendArr + 2] = (ushort)(loadValeval.LoadNumber - 1);
                                    indexOfSendArr = indexOfSendArr + 3;
                                }
                            }
                        }

                        // The result of this write is the result of the whole operation.
                        cmdResult = protoColModBus.Write(s_dev_name, serviceModBus, m_Address, sendArr);
                    }
                }
            }
            else
            {
                // 参数不对
                cmdResult = new CmdResult(s_dev_name, serviceModBus.ServiceName, -2);
            }
            return cmdResult;
        }
    }
}
