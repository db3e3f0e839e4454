/*
 * Maps a two-word Modbus value to a CQ reactive power. GetServiceAvailablity decides from the
 * device load type which reactive-power services are offered: phase 1, phase 2, sum, and their
 * average, maximum and minimum statistic variants. Both constructors set the same proto and
 * service value types. The XML one also passes its node to the base class.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Services.Metrology;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value for the reactive Demand
    /// </summary>
    public class DirisValuePMDQ : DirisValuePMDMetrology
    {
        /// <summary>
        /// Constructor call without the configuration file
        /// </summary>
        public DirisValuePMDQ()
        {
            //Set the Proto value and Service value with default values
            this.m_protoValue = new TwoWordsModBusValue();
            // Starts with an empty CQ so a service value exists before the first update.
            this.SetServiceValue(new CQ(), null);
        }


        /// <summary>
        /// Constructor call with the configuration values
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValuePMDQ(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            //Set the Proto value and Service value with default values
            this.m_protoValue = new TwoWordsModBusValue();
            // Same defaults as the parameterless constructor, applied after the base has read the
            // XML node.
            this.SetServiceValue(new CQ(), null);
        }


        /// <summary>
        /// Updates the service value from the proto value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.GetOrCreateServiceValue(cacheParam, typeof(CQ)) as CQ).var = (this.m_protoValue as TwoWordsModBusValue).DoubleValue;
        }


        //Function to check the availability of the service. Should be overriden wherever necessary.
        //The function is for Reactive power.
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            // Load types that match no case below keep this false and offer no reactive-power
            // service at all.
            bool available = false;
            switch (loadType)
            {
                // No reactive-power service of any type is offered for this load type.
                case (ushort)DirisLoadType.Single3Wire:
                    available = false;
                    break;
                // Offers phase 1 and sum services, instantaneous and all statistic variants, but
                // nothing for phase 2. Example: IQ1MaxInst gives true, and IQ2Inst gives false.
                case (ushort)DirisLoadType.Single4Wire:
                    if (serviceType == typeof(IQ1Inst)
                            || serviceType == typeof(Rennetix.Services.Metrology.IQSumInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1AvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1AvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1MaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1MinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1AvgMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMinInst)
                          )
                        available = true;
                    break;
                // Only the sum service and its statistic variants are offered here; per-phase
                // types give false.
                case (ushort)DirisLoadType.Single3Wire_2MetN:
                    if (serviceType == typeof(IQSumInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMinInst)
                          )
                        available = true;
                    break;
                // Offers phase 1, phase 2 and sum, each with the instantaneous value and the five
                // statistic variants: average, maximum, minimum, average-max and average-min.
                case (ushort)DirisLoadType.Single4Wire3MetN:
                    if (serviceType == typeof(IQ1Inst)
                            || serviceType == typeof(IQ2Inst)
                            || serviceType == typeof(Rennetix.Services.Metrology.IQSumInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1AvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ2AvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1AvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ2AvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1MaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ2MaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1MinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ2MinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ1AvgMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQ2AvgMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMinInst)
                          )
                        available = true;
                    break;
                // Sum-only, matching the Single3Wire_2MetN case.
                case (ushort)DirisLoadType.Single3Wire_2MetN_1Wye:
                    if (serviceType == typeof(IQSumInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMinInst)
                          )
                        available = true;
                    break;
                // Sum-only as well, with the same six accepted types.
                case (ushort)DirisLoadType.Single4Wire_2MetN_1Wye:
                    if (serviceType == typeof(IQSumInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMinInst)
                          )
                        available = true;
                    break;
                // Sum-only as well, with the same six accepted types.
                case (ushort)DirisLoadType.Single4Wire3MetN_1Wye:
                    if (serviceType == typeof(IQSumInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMaxInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumMinInst)
                            || serviceType == typeof(Rennetix.Services.Statistic.IQSumAvgMinInst)
                          )
                        available = true;
                    break;
                // Every service type is accepted here, without checking serviceType, including
                // types listed under no other case.
                case (ushort)DirisLoadType.Single2Wire:
             
                    available = true;
                    break;
                // Also accepts every service type without checking serviceType.
                case (ushort)DirisLoadType.Single2Wire_1MetN:
                    available = true;
                    break;
                // Load type value 9, matched as a bare number rather than a DirisLoadType member,
                // also accepts every service type.
                case 9:
                    available = true;
                    break;
            }
            // False for any load type and service type pairing not accepted above.
            return available;
        }
    }
}
