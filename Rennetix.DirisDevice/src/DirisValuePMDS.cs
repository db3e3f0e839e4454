/*
 * Converts a two-word Modbus value into the va field of a CS service value, and decides which S
 * services each load type offers. Both constructors set up a two-word protocol value and register
 * a new CS through SetServiceValue; the XML constructor also passes its node to the base class.
 * UpdateServiceValue writes the frame's DoubleValue into the CS returned by
 * GetOrCreateServiceValue for the cache parameter. GetServiceAvailablity maps a load type from 0
 * to 9, together with a requested service interface type, to a yes or no answer.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDS : DirisValuePMDMetrology
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        public DirisValuePMDS()
            : base()
        {
            // Each constructor sets the protocol and service values itself, so an object built
            // either way reads two registers into a CS.
            m_protoValue = new TwoWordsModBusValue();
            this.SetServiceValue(new CS(),null);
        }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="xml_node_param">parameters and configuration</param>
        public DirisValuePMDS(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            this.SetServiceValue(new CS(), null);
        }
        /// <summary>
        /// No scaling is applied: the DoubleValue of the two words goes straight into va. The
        /// target is whichever CS GetOrCreateServiceValue returns for cacheParam.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CS)) as CS).va = (m_protoValue as TwoWordsModBusValue).DoubleValue;
        }



        /// <summary>
        /// Gets the availability of the service
        /// </summary>
        /// <param name="loadType">Load type</param>
        /// <param name="serviceType">Service Type</param>
        /// <returns></returns>
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            // A load type outside 0 to 9 matches no case and keeps this false.
            bool isAvailable = false;
            switch (loadType)
            {
                // Load type 0 offers no S service at all.
                case 0:
                    isAvailable = false;
                    break;
                case 1:
                    // Load type 1 offers S1 and the S sum, both as instantaneous values and as
                    // average, max, min, average-max and average-min statistics. S2 is not
                    // offered, so IS2Inst returns false.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IS1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.ISSumInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1AvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1AvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1MaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1MinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1AvgMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMinInst))
                    {

                        isAvailable = true;
                    }
                    break;
                case 2:
                    // Load type 2 offers only the S sum services; neither S1 nor S2 is available.
                    if (serviceType == typeof(Rennetix.Services.Metrology.ISSumInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMinInst))
                    {
 
                        isAvailable = true;
                    }
                    break;
                case 3:
                    // Load type 3 offers S1, S2 and the sum, each with all of the statistics
                    // listed for load type 1.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IS1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IS2Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.ISSumInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1AvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS2AvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1AvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS2AvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1MaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS2MaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1MinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS2MinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS1AvgMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.IS2AvgMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMinInst))
                    {
 
                        isAvailable = true;

                    }
                    break;
                case 4:
                    // Load types 4, 5 and 6 use the same sum-only list as load type 2. For
                    // example, with load type 5, IS1Inst returns false while ISSumInst returns
                    // true.
                    if (serviceType == typeof(Rennetix.Services.Metrology.ISSumInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMinInst))
                    {

                        isAvailable = true;
                    }
                    break;
                case 5:
                    // Same sum-only list as load types 2 and 4.
                    if (serviceType == typeof(Rennetix.Services.Metrology.ISSumInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMinInst))
                    {

                        isAvailable = true;
                    }
                    break;
                case 6:
                    // Same sum-only list as load types 2, 4 and 5.
                    if (serviceType == typeof(Rennetix.Services.Metrology.ISSumInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMaxInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumMinInst) ||
                        serviceType == typeof(Rennetix.Services.Statistic.ISSumAvgMinInst))
                    {

                        isAvailable = true;
                    }
                    break;
                // Load types 7, 8 and 9 return true without looking at serviceType, so they accept
                // any service type passed in.
                case 7:
                    isAvailable = true;
                    break;
                case 8:
                    isAvailable = true;
                    break;
                case 9:
                    isAvailable = true;
                    break;
            }
            // The result is decided entirely by the switch; nothing in this method reads the
            // device.
            return isAvailable;
        }
    }
}
