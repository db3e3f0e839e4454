/*
 * Reads and writes a Modbus device's load-curve table, which holds m_MaxPoint register pairs, each
 * a zero-based load number followed by a power-type code from 0 to 4. ReadServiceForced reads the
 * table and passes it to AssignLoadCurvePoints, which turns it into one CLoadCurve per load with a
 * flag for each power type. It then reads a two-register log size. Both results go into the
 * CSectionContentLoadCurves held in m_serviceValue. WriteServiceForced works the other way after
 * unlocking the registers: it flattens each used load's flags back into pairs, pads the rest of
 * the table with the unused pair 0xFF, 5, and writes the table as one block.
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
    /// DirisValueLoadCurvesConfigurationB30 class definition
    /// </summary>
    public class DirisValueLoadCurvesConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// Attribute names read by the constructor. A missing attribute, or one that fails to parse
        /// as an unsigned 16-bit number, leaves the matching field at 0.
        /// </summary>
        protected const string XML_ATTR_MAX_POINT = "MaxPoint";
        protected const string XML_ATTR_MAX_NO_OF_LOADS = "NumberOfLoads";
        protected const string XML_ATTR_ADDRESS_LOGSIZE = "AddressLogSize";
        protected const string XML_ATTR_LENGTH_LOGSIZE = "LengthLogSize";

        /// <summary>
        /// Number of (load number, power type) pairs in the table, so the table spans m_MaxPoint *
        /// 2 registers from m_Address.
        /// </summary>
        protected ushort m_MaxPoint;
        protected ushort m_MaxNumberOfLoads;
        protected ushort m_AddressLogSize;
        protected ushort m_LengthLogSize;
        /// <summary>
        /// Written into every slot left over after the used loads are placed. On read, load number
        /// 0xFF becomes 256, which matches no curve unless 256 or more loads are configured, so
        /// such slots are ignored.
        /// </summary>
        protected const ushort UNUSED_VALUE_LOAD_NUMBER = 0xFF;
        protected const ushort UNUSED_VALUE_POWER_TYPE = 5;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param">XML node</param>
        public DirisValueLoadCurvesConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_MAX_POINT);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_MaxPoint);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_MAX_NO_OF_LOADS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_MaxNumberOfLoads);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_LOGSIZE);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_AddressLogSize);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_LENGTH_LOGSIZE);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_LengthLogSize);
                }
            }
            // The service value exists from construction on, and ReadServiceForced and
            // AssignLoadCurvePoints fill this same instance in place.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentLoadCurves();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret_val;

            ushort[] result;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadCurves logValues = m_serviceValue as CSectionContentLoadCurves;

            // The table is read first, and the log size is read only if the table arrives. A
            // failed log-size read still returns success, with LogSize left as it was.
            result = protocol.ReadOperation(m_Address, m_Length, null);
            if (result != null)
            {
                AssignLoadCurvePoints(result);
                result = protocol.ReadOperation(m_AddressLogSize, m_LengthLogSize, null);
                if (result != null)
                {
                    // The log size is built from two registers, so this read must return at least
                    // two values.
                    logValues.LogSize = (int)new TwoWordsModBusValue(result[0], result[1]).DoubleValue;
                }

                ret_val = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                ret_val = new CmdResult(s_dev_name, Cfg.ServiceName, ServiceCommandError.eREADCMD, string.Format("Unable to read the data"));
            }

            return ret_val;
        }

        /// <summary>
        /// Rebuilds the whole curve list on each call. Every load from 1 to m_MaxNumberOfLoads is
        /// listed, used or not, and within one call flags are only set, never cleared. regs must
        /// hold at least m_MaxPoint * 2 values. Example with m_MaxPoint 3, two loads and regs 0,0,
        /// 0,2, 1,4: load 1 is used with kW positive and kVar positive, and load 2 is used with
        /// kVA.
        /// </summary>
        protected virtual void AssignLoadCurvePoints(ushort[] regs)
        {
            List<CLoadCurve> loadCurves = new List<CLoadCurve>();
            CSectionContentLoadCurves logValues = m_serviceValue as CSectionContentLoadCurves;

            logValues.MaxPoints = m_MaxPoint;
            CLoadCurve cLoadCurve;
            for (int i = 1; i <= m_MaxNumberOfLoads; i++)
            {
                cLoadCurve = new CLoadCurve { LoadNumber = i, LoadName = String.Format("Load {0}", i.ToString()) };
                loadCurves.Add(cLoadCurve);
            }

            for (int i = 0; i < m_MaxPoint * 2; i = i + 2)
            {
                // The Load Number value is zero-based in the registers, however we need it one-based hence +1
                cLoadCurve = loadCurves.FirstOrDefault(p => p.LoadNumber == regs[i] + 1);
                // Pairs whose load number is out of range, such as the 0xFF padding, find no curve
                // and are skipped. Power type 5 sets no flag.
                if (cLoadCurve != null)
                {
                    cLoadCurve.IsLoadUsed = true;
                    cLoadCurve.IsKWPositive = cLoadCurve.IsKWPositive || regs[i + 1] == 0;
                    cLoadCurve.IsKWNegative = cLoadCurve.IsKWNegative || regs[i + 1] == 1;
                    cLoadCurve.IsKVarPositive = cLoadCurve.IsKVarPositive || regs[i + 1] == 2;
                    cLoadCurve.IsKVarNegative = cLoadCurve.IsKVarNegative || regs[i + 1] == 3;
                    cLoadCurve.IsKVA = cLoadCurve.IsKVA || regs[i + 1] == 4;
                }
            }

            logValues.LoadCurves = loadCurves;
        }

        /// <summary>
        /// Only a CSectionContentLoadCurves value is accepted; anything else gets an eWRITECMD
        /// error. If unlocking fails, the unlock result itself is returned and nothing is written.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] writevalues;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentLoadCurves logValues = value as CSectionContentLoadCurves;

            if (logValues != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    writevalues = new ushort[m_MaxPoint * 2];
                    var loadCurves = logValues.LoadCurves;
                    var i = 0;
                    var j = 0;
                    // Maps each used load's number to its power codes, using the same codes the
                    // read side decodes (0 kW+, 1 kW-, 2 kVar+, 3 kVar-, 4 kVA). A used load with
                    // no flag set is left out. Two curves with the same LoadNumber make
                    // Dictionary.Add throw.
                    IDictionary<int, List<ushort>> loadPowers = new Dictionary<int, List<ushort>>();
                    foreach (var loadCurve in loadCurves)
                    {
                        if (loadCurve.IsLoadUsed)
                        {
                            List<ushort> powers = new List<ushort>();
                            if (loadCurve.IsKWPositive) powers.Add(0);
                            if (loadCurve.IsKWNegative) powers.Add(1);
                            if (loadCurve.IsKVarPositive) powers.Add(2);
                            if (loadCurve.IsKVarNegative) powers.Add(3);
                            if (loadCurve.IsKVA) powers.Add(4);
                            if (powers.Count > 0) loadPowers.Add(loadCurve.LoadNumber, powers);
                        }
                    }
                    // i counts the pairs placed and j is the register index, always 2 * i. Once
                    // m_MaxPoint pairs are placed, any remaining codes and loads are dropped.
                    // Example with m_MaxPoint 4, where load 1 (kW+, kVA) is enumerated before load
                    // 3 (kVar-): the pairs are 0,0 then 0,4 then 2,3, followed by one padding
                    // pair.
                    foreach (var kvp in loadPowers)
                    {
                        if (i < m_MaxPoint)
                        {
                            foreach (var power in kvp.Value)
                            {
                                if (i >= m_MaxPoint) break;
                                // Write the Load Number value, which is zero-based
                                // in protocol hence -1 
                                writevalues[j] = (ushort)(kvp.Key - 1);
                                writevalues[j + 1] = power;
                                j += 2;
                                i++;
                            }
                        }
                    }

                    if (i < m_MaxPoint)
                    {
                        // Padding starts at register i * 2, right after the last placed pair, so
                        // every write overwrites the whole table.
                        for (int k = (i * 2); k < (m_MaxPoint * 2); k = k + 2)
                        {
                            writevalues[k] = UNUSED_VALUE_LOAD_NUMBER;
                            writevalues[k + 1] = UNUSED_VALUE_POWER_TYPE;
                            // above values are used to delete object at this location from the DB
                            i++;
                        }
                    }

                    // The table is written as one block at m_Address, the same address
                    // ReadServiceForced reads from.
                    result = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_Address, writevalues);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, ServiceCommandError.eWRITECMD);
            }

            return result;
        }
    }
}
