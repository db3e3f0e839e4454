/*
 * A metrology value that stores a two-register Modbus reading directly as CP watts and decides
 * which power services a load type offers. Both constructors install the same protocol and service
 * value types; the XML one also passes the node to DirisValuePMDMetrology. GetServiceAvailablity
 * acts as a whitelist per load type: 0 and unknown codes allow nothing, 7 to 9 allow every type,
 * and the rest allow the phase-1, phase-2 or sum families listed in each case.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDP : DirisValuePMDMetrology
    {
        public DirisValuePMDP()
        {
            this.m_protoValue = new ModBus.TwoWordsModBusValue();
            this.SetServiceValue(new Services.CP());
        }

        /// <summary>
        /// The base constructor receives the node first, then the body sets the same protocol and
        /// service values as the parameterless constructor.
        /// </summary>
        public DirisValuePMDP(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBus.TwoWordsModBusValue();
            this.SetServiceValue(new Services.CP());
        }

        protected override void UpdateServiceValue(object cacheParam = default(object))
        {
            // No factor is applied, so a DoubleValue of 1520.5 is stored as 1520.5 Watts.
            var tmp = this.GetOrCreateServiceValue(cacheParam, typeof(Services.CP)) as Services.CP;
            tmp.Watts = (this.m_protoValue as ModBus.TwoWordsModBusValue).DoubleValue;
        }

        /// <summary>
        /// Returns true only when serviceType exactly equals one of the interface types listed for
        /// loadType. Type == compares identity, so a type implementing or deriving from a listed
        /// one does not match. Example: loadType 2 with IPSumInst gives true, and with IP1Inst
        /// gives false.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort loadType, System.Type serviceType)
        {
            bool flag = false;
            switch (loadType)
            {
                // Load type 0 offers no power service at all.
                case 0:
                    flag = false;
                    break;
                // Load type 1 allows the phase-1 and sum families: instantaneous plus average,
                // maximum, minimum, average-maximum and average-minimum statistics, twelve types
                // in all.
                case 1:
                    if (serviceType == typeof(Services.Metrology.IP1Inst) || serviceType == typeof(Services.Metrology.IPSumInst) ||
                        serviceType == typeof(Services.Statistic.IP1AvgMaxInst) || serviceType == typeof(Services.Statistic.IPSumAvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IP1AvgInst) || serviceType == typeof(Services.Statistic.IPSumAvgInst) ||
                        serviceType == typeof(Services.Statistic.IP1MaxInst) || serviceType == typeof(Services.Statistic.IPSumMaxInst) ||
                        serviceType == typeof(Services.Statistic.IP1MinInst) || serviceType == typeof(Services.Statistic.IPSumMinInst) ||
                        serviceType == typeof(Services.Statistic.IP1AvgMinInst) || serviceType == typeof(Services.Statistic.IPSumAvgMinInst))
                    {
                        flag = true;
                    }
                    break;
                // Load type 2 allows only the six sum types, so any per-phase request returns
                // false.
                case 2:
                    if (serviceType == typeof(Services.Metrology.IPSumInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMinInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMinInst))
                    {
                        flag = true;
                    }
                    break;
                // Load type 3 adds the phase-2 family to phase 1 and sum, for eighteen types in
                // all.
                case 3:
                    if (serviceType == typeof(Services.Metrology.IP1Inst) ||
                        serviceType == typeof(Services.Metrology.IP2Inst) ||
                        serviceType == typeof(Services.Metrology.IPSumInst) ||
                        serviceType == typeof(Services.Statistic.IP1AvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IP2AvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IP1AvgInst) ||
                        serviceType == typeof(Services.Statistic.IP2AvgInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgInst) ||
                        serviceType == typeof(Services.Statistic.IP1MaxInst) ||
                        serviceType == typeof(Services.Statistic.IP2MaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMaxInst) ||
                        serviceType == typeof(Services.Statistic.IP1MinInst) ||
                        serviceType == typeof(Services.Statistic.IP2MinInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMinInst) ||
                        serviceType == typeof(Services.Statistic.IP1AvgMinInst) ||
                        serviceType == typeof(Services.Statistic.IP2AvgMinInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMinInst))
                    {
                        flag = true;
                    }
                    break;
                // Load types 4, 5 and 6 repeat the sum-only set of case 2 separately, so a change
                // to that set must be made in each case.
                case 4:
                    if (serviceType == typeof(Services.Metrology.IPSumInst) || serviceType == typeof(Services.Statistic.IPSumAvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgInst) || serviceType == typeof(Services.Statistic.IPSumMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMinInst) || serviceType == typeof(Services.Statistic.IPSumAvgMinInst))
                        flag = true;
                    break;
                case 5:
                    if (serviceType == typeof(Services.Metrology.IPSumInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMinInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMinInst))
                        flag = true;
                    break;
                case 6:
                    if (serviceType == typeof(Services.Metrology.IPSumInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMaxInst) ||
                        serviceType == typeof(Services.Statistic.IPSumMinInst) ||
                        serviceType == typeof(Services.Statistic.IPSumAvgMinInst))
                        flag = true;
                    break;
                // Load types 7, 8 and 9 accept any serviceType, including types that are not power
                // services.
                case 7:
                    flag = true;
                    break;
                case 8:
                    flag = true;
                    break;
                case 9:
                    flag = true;
                    break;
                // A code above 9 leaves flag false.
                default:
                    break;
            }
            return flag;
        }
    }
}
