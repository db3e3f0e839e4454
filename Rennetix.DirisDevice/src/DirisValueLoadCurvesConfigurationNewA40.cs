/*
 * Writes a meter's load-curve selection over Modbus as a table of register pairs, each a load
 * index and a quantity code, on top of the B30 load-curve behaviour. The constructor reads the
 * point limit, the load limit and the log-size block from XML attributes. WriteServiceForced
 * unlocks the registers, packs each used load's selected quantities into at most m_MaxPoint pairs,
 * pads the rest, writes the table and saves.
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
    public class DirisValueLoadCurvesConfigurationNewA40 : DirisValueLoadCurvesConfigurationB30
    {
        public DirisValueLoadCurvesConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Each attribute is optional. A missing one keeps the base constructor's value, and a
            // malformed one sets the field to 0 through TryParse.
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_MAX_POINT);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_MaxPoint)) { }
                }
                else { }

                attr = xml_node_param.Attribute(XML_ATTR_MAX_NO_OF_LOADS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_MaxNumberOfLoads)) { }
                }
                else { }

                attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_LOGSIZE);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_AddressLogSize)) { }
                }
                else { }

                attr = xml_node_param.Attribute(XML_ATTR_LENGTH_LOGSIZE);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_LengthLogSize)) { }
                }
                else { }
            }
            else { }

            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentLoadCurves();
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] regs;

            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;

            CSectionContentLoadCurves loadCuvres = value as CSectionContentLoadCurves;
            if (loadCuvres != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    // Two registers per point, so with m_MaxPoint 4 the table has 8 registers.
                    regs = new ushort[(m_MaxPoint * 2)];
                    IList<CLoadCurve> loadCurveList = loadCuvres.LoadCurves;
                    int index = 0;
                    int regIndex = 0;
                    // Keyed by load number, so two used loads with the same LoadNumber make
                    // Dictionary.Add throw ArgumentException.
                    IDictionary<int, List<ushort>> loadPointDic = new Dictionary<int, List<ushort>>();
                    foreach (CLoadCurve load in loadCurveList)
                    {
                        if (load.IsLoadUsed)
                        {
                            List<ushort> loadListVal = new List<ushort>();
                            // Quantity codes: 0 kW positive, 1 kW negative, 2 kVar positive, 3
                            // kVar negative, 4 kVA. A used load with none of these selected is
                            // left out.
                            if (load.IsKWPositive) loadListVal.Add(0);
                            if (load.IsKWNegative) loadListVal.Add(1);
                            if (load.IsKVarPositive) loadListVal.Add(2);
                            if (load.IsKVarNegative) loadListVal.Add(3);
                            if (load.IsKVA) loadListVal.Add(4);

                            if (loadListVal.Count > 0)
                                loadPointDic.Add(load.LoadNumber, loadListVal);
                        }
                    }

                    // Each pair is the zero-based load index (LoadNumber minus 1) followed by a
                    // quantity code. For example, with m_MaxPoint 4 and load 2 set for kW positive
                    // and kVA, the first pairs are 1,0 and 1,4. Points past m_MaxPoint are
                    // dropped.
                    foreach (KeyValuePair<int, List<ushort>> loadPoint in loadPointDic)
                    {
                        if (index < m_MaxPoint)
                        {
                            foreach (ushort loadval in loadPoint.Value)
                            {
                                if (index >= m_MaxPoint)
                                    break;
                                regs[regIndex] = (ushort)(loadPoint.Key - 1);
                                regs[regIndex + 1] = loadval;
                                regIndex += 2;
                                index++;
                            }
                        }
                    }

                    if (index < m_MaxPoint)
                    {
                        // Unused points are filled with the pair 255,5, starting right after the
                        // last written pair, so the example above ends as 1,0, 1,4, 255,5, 255,5.
                        for (int i = (index * 2); i < (m_MaxPoint * 2); i = i + 2)
                        {
                            regs[i] = 255;
                            regs[i + 1] = 5;
                            index++;
                        }
                    }

                    // The whole table goes out in one request at m_Address.
                    cmdResult = protocolModBus.Write(s_dev_name, modbusService, m_Address, regs);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // A failed unlock, write or save result is returned as it is, unlike the
                        // -2 returned when value is not load-curve content.
                        cmdResult = SaveRegister(s_dev_name, modbusService, value, protocol);
                    }
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);
            }

            return cmdResult;
        }
    }
}
