/*
 * Provides a power factor read from one Modbus register in thousandths, and decides which
 * power-factor service types exist for a given load type. GetServiceAvailablity works as a table
 * keyed by load type. Load type 0, and any code not listed, offers nothing. Codes 1 to 6 offer
 * chosen instant and statistic types, and 7 to 9 accept any type asked about.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;

using metrologyInstIp = Rennetix.Services.Metrology;
using statisticInstIp = Rennetix.Services.Statistic;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDPF : DirisValuePMDMetrology
    {
        #region Constructor
        /// <summary>
        /// Assigns only the service value and, unlike the XML constructor, leaves m_protoValue
        /// alone.
        /// </summary>
        public DirisValuePMDPF()
        {
            SetServiceValue(new CpF(), null);
        }

        public DirisValuePMDPF(XElement xml_node_param)
            : base(xml_node_param)
        {
            // UpdateServiceValue casts m_protoValue to OneWordModBusValue, so this constructor
            // must set that type.
            m_protoValue = new Rennetix.ProtocolModBus.OneWordModBusValue();
            SetServiceValue(new CpF(), null);
        }
        #endregion Constructor

        #region IDeviceValue Members
        /// <summary>
        /// Example: an IntValue of 980 gives a CosPhi of 0.98.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CpF)) as CpF).CosPhi = ((m_protoValue as Rennetix.ProtocolModBus.OneWordModBusValue).IntValue/1000.0);
        }

        /// <summary>
        /// Returns true only when serviceType is in the set for loadType. Types are compared for
        /// exact equality, so a derived type does not match.
        /// </summary>
        protected override bool GetServiceAvailablity(UInt16 loadType, Type serviceType)
        {
            bool value = false;

                switch (loadType)
                {
                    // Load type 0 offers no power-factor service.
                    case 0:
                        {
                            value = false;
                        } break;

                    // Load type 1 offers the F1 and FSum variants of the instant type and of the
                    // AvgMax, Avg, Max, Min and AvgMin statistics, twelve types in all.
                    case 1:
                        {
                            if ((serviceType == typeof(metrologyInstIp.IpF1Inst) ||
                                serviceType == typeof(metrologyInstIp.IpFSumInst) ||
                                serviceType == typeof(statisticInstIp.IpF1AvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpF1AvgInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgInst) ||
                                serviceType == typeof(statisticInstIp.IpF1MaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpF1MinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMinInst) ||
                                serviceType == typeof(statisticInstIp.IpF1AvgMinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMinInst)))
                            {
                                value = true;
                            }
                        } break;
                    // Load type 2 offers only the six FSum variants.
                    case 2:
                        {
                            if ((serviceType == typeof(metrologyInstIp.IpFSumInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMinInst)))
                            {
                                value = true;
                            }
                        } break;
                    // Load type 3 adds the F2 variants to the F1 and FSum ones, eighteen types in
                    // all.
                    case 3:
                        {
                            if ((serviceType == typeof(metrologyInstIp.IpF1Inst) ||
                                serviceType == typeof(metrologyInstIp.IpF2Inst) ||
                                serviceType == typeof(metrologyInstIp.IpFSumInst) ||
                                serviceType == typeof(statisticInstIp.IpF1AvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpF2AvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpF1AvgInst) ||
                                serviceType == typeof(statisticInstIp.IpF2AvgInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgInst) ||
                                serviceType == typeof(statisticInstIp.IpF1MaxInst) ||
                                serviceType == typeof(statisticInstIp.IpF2MaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpF1MinInst) ||
                                serviceType == typeof(statisticInstIp.IpF2MinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMinInst) ||
                                serviceType == typeof(statisticInstIp.IpF1AvgMinInst) ||
                                serviceType == typeof(statisticInstIp.IpF2AvgMinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMinInst)))
                            {
                                value = true;
                            }
                        } break;
                    // Load types 4, 5 and 6 use the same six FSum types as load type 2.
                    case 4:
                        {
                            if ((serviceType == typeof(metrologyInstIp.IpFSumInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMinInst)))
                            {
                                value = true;
                            }
                        } break;

                    case 5:
                        {
                            if ((serviceType == typeof(metrologyInstIp.IpFSumInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMinInst)))
                            {
                                value = true;
                            }
                        } break;

                    case 6:
                        {
                            if ((serviceType == typeof(metrologyInstIp.IpFSumInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMaxInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumMinInst) ||
                                serviceType == typeof(statisticInstIp.IpFSumAvgMinInst)))
                            {
                                value = true;
                            }
                        }
                        break;

                    // Load types 7, 8 and 9 return true for any serviceType, including types
                    // outside this list.
                    case 7:
                        {
                            value = true;
                        } break;

                    case 8:
                        {
                            value = true;
                        } break;

                    case 9:
                        {
                            value = true;
                        } break;
                }

            // A load type above 9 matches no case and returns false.
            return value;
        }
        #endregion IDeviceValue Members
    }
}
