/*
 * Maps one double-word device reading to a current and answers, per load type, which current
 * services the device can offer. The reading is stored unchanged as milliamps, unlike the
 * single-register currents elsewhere here, which are scaled by 100. GetServiceAvailablity is a
 * pure lookup: the load type code picks a case, and the requested service type is matched against
 * that case's list.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;
using Rennetix.Services.Statistic;
using Rennetix.Services.Quality;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDI : DirisValuePMDMetrology
    {
        public DirisValuePMDI()
        {
            // instance of protocol value object
            m_protoValue = new TwoWordsModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CI());
        }

        /// <summary>
        /// The XML node goes to the base constructor. The protocol and service values are then set
        /// up exactly as in the parameterless constructor.
        /// </summary>
        public DirisValuePMDI(XElement xml_node_param)
            : base(xml_node_param)
        {
            // instance of protocol value object
            m_protoValue = new TwoWordsModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CI());
        }

        /// <summary>
        /// The double-word value is written into the CI returned for cacheParam.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var sValue = GetOrCreateServiceValue(cacheParam, typeof(CI)) as CI;
            // No scaling is applied: a reading of 1500 yields 1500 milliamps.
            sValue.MilliAmps = (m_protoValue as TwoWordsModBusValue).DoubleValue;
        }

        /// <summary>
        /// Returns true only when the service type is listed for the load type. The load type
        /// arrives as a raw ushort and is cast to LoadType, so a code that matches no case leaves
        /// false.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort loadType, System.Type serviceType)
        {
            bool isAvailable = false;
            // Each case compares serviceType with typeof values by type identity, so a derived
            // type does not match and a request must pass the exact service type.
            switch ((LoadType)loadType)
            {
                // An unknown load offers no current service at all.
                case LoadType.UNKNOW:
                    isAvailable = false;
                    break;

                // Single-phase loads offer only the seven I1 types listed here: Inst, Avg, Max,
                // Min, AvgMax, AvgMin and H1Norm. Any I2, I3, In or ISys type returns false.
                case LoadType.SINGLE_PHASE:
                    if ((serviceType == typeof(II1Inst))
                            || (serviceType == typeof(II1AvgMaxInst))
                            || (serviceType == typeof(II1AvgInst))
                            || (serviceType == typeof(II1MaxInst))
                            || (serviceType == typeof(II1MinInst))
                            || (serviceType == typeof(II1AvgMinInst))
                            || (serviceType == typeof(II1H1NormInst))
                        )
                        isAvailable = true;
                    break;

                // DC loads accept exactly the same seven I1 types as single-phase loads.
                case LoadType.DC:
                    if ((serviceType == typeof(II1Inst))
                            || (serviceType == typeof(II1AvgMaxInst))
                            || (serviceType == typeof(II1AvgInst))
                            || (serviceType == typeof(II1MaxInst))
                            || (serviceType == typeof(II1MinInst))
                            || (serviceType == typeof(II1AvgMinInst))
                            || (serviceType == typeof(II1H1NormInst))
                        )
                        isAvailable = true;
                    break;

                // Split single-phase accepts 21 types, the seven variants for each of I1, I2 and
                // In. I3 and ISys types are refused.
                case LoadType.SINGLE_PHASE_SPLIT:
                    if ((serviceType == typeof(II1Inst))
                            || (serviceType == typeof(II2Inst))
                            || (serviceType == typeof(IInInst))
                            || (serviceType == typeof(II1AvgInst))
                            || (serviceType == typeof(II2AvgInst))
                            || (serviceType == typeof(IInAvgInst))
                            || (serviceType == typeof(II1MaxInst))
                            || (serviceType == typeof(II2MaxInst))
                            || (serviceType == typeof(IInMaxInst))
                            || (serviceType == typeof(II1MinInst))
                            || (serviceType == typeof(II2MinInst))
                            || (serviceType == typeof(IInMinInst))
                            || (serviceType == typeof(II1AvgMaxInst))
                            || (serviceType == typeof(II2AvgMaxInst))
                            || (serviceType == typeof(IInAvgMaxInst))
                            || (serviceType == typeof(II1AvgMinInst))
                            || (serviceType == typeof(II2AvgMinInst))
                            || (serviceType == typeof(IInAvgMinInst))
                            || (serviceType == typeof(II1H1NormInst))
                            || (serviceType == typeof(II2H1NormInst))
                            || (serviceType == typeof(IInH1NormInst))
                        )
                        isAvailable = true;
                    break;

                // TRIPHASED_3WIRES accepts 21 types, the seven variants for each of I1, I2 and I3.
                // Neither In nor ISys is listed.
                case LoadType.TRIPHASED_3WIRES:
                    // For example, II3AvgInst returns true here but false for SINGLE_PHASE.
                    if ((serviceType == typeof(II1Inst))
                            || (serviceType == typeof(II2Inst))
                            || (serviceType == typeof(II3Inst))
                            || (serviceType == typeof(II1AvgInst))
                            || (serviceType == typeof(II2AvgInst))
                            || (serviceType == typeof(II3AvgInst))
                            || (serviceType == typeof(II1MaxInst))
                            || (serviceType == typeof(II2MaxInst))
                            || (serviceType == typeof(II3MaxInst))
                            || (serviceType == typeof(II1MinInst))
                            || (serviceType == typeof(II2MinInst))
                            || (serviceType == typeof(II3MinInst))
                            || (serviceType == typeof(II1AvgMaxInst))
                            || (serviceType == typeof(II2AvgMaxInst))
                            || (serviceType == typeof(II3AvgMaxInst))
                            || (serviceType == typeof(II1AvgMinInst))
                            || (serviceType == typeof(II2AvgMinInst))
                            || (serviceType == typeof(II3AvgMinInst))
                            || (serviceType == typeof(II1H1NormInst))
                            || (serviceType == typeof(II2H1NormInst))
                            || (serviceType == typeof(II3H1NormInst))
                        )
                        isAvailable = true;
                    break;

                // Adds IISysInst to the three-wire list, for 22 types. Only the instant system
                // value is offered, with no Avg, Max or Min variant of it and no In type.
                case LoadType.TRIPHASED_4WIRES_N:
                    // For example, IISysInst returns true here but false for TRIPHASED_3WIRES.
                    if ((serviceType == typeof(II1Inst))
                            || (serviceType == typeof(II2Inst))
                            || (serviceType == typeof(II3Inst))
                            || (serviceType == typeof(IISysInst))
                            || (serviceType == typeof(II1AvgInst))
                            || (serviceType == typeof(II2AvgInst))
                            || (serviceType == typeof(II3AvgInst))
                            || (serviceType == typeof(II1MaxInst))
                            || (serviceType == typeof(II2MaxInst))
                            || (serviceType == typeof(II3MaxInst))
                            || (serviceType == typeof(II1MinInst))
                            || (serviceType == typeof(II2MinInst))
                            || (serviceType == typeof(II3MinInst))
                            || (serviceType == typeof(II1AvgMaxInst))
                            || (serviceType == typeof(II2AvgMaxInst))
                            || (serviceType == typeof(II3AvgMaxInst))
                            || (serviceType == typeof(II1AvgMinInst))
                            || (serviceType == typeof(II2AvgMinInst))
                            || (serviceType == typeof(II3AvgMinInst))
                            || (serviceType == typeof(II1H1NormInst))
                            || (serviceType == typeof(II2H1NormInst))
                            || (serviceType == typeof(II3H1NormInst))
                        )
                        isAvailable = true;
                    break;

                // Accepts the same 22 types as TRIPHASED_4WIRES_N.
                case LoadType.TRIPHASED_4WIRES_G:
                    if ((serviceType == typeof(II1Inst))
                            || (serviceType == typeof(II2Inst))
                            || (serviceType == typeof(II3Inst))
                            || (serviceType == typeof(IISysInst))
                            || (serviceType == typeof(II1AvgInst))
                            || (serviceType == typeof(II2AvgInst))
                            || (serviceType == typeof(II3AvgInst))
                            || (serviceType == typeof(II1MaxInst))
                            || (serviceType == typeof(II2MaxInst))
                            || (serviceType == typeof(II3MaxInst))
                            || (serviceType == typeof(II1MinInst))
                            || (serviceType == typeof(II2MinInst))
                            || (serviceType == typeof(II3MinInst))
                            || (serviceType == typeof(II1AvgMaxInst))
                            || (serviceType == typeof(II2AvgMaxInst))
                            || (serviceType == typeof(II3AvgMaxInst))
                            || (serviceType == typeof(II1AvgMinInst))
                            || (serviceType == typeof(II2AvgMinInst))
                            || (serviceType == typeof(II3AvgMinInst))
                            || (serviceType == typeof(II1H1NormInst))
                            || (serviceType == typeof(II2H1NormInst))
                            || (serviceType == typeof(II3H1NormInst))
                        )
                        isAvailable = true;
                    break;

                // For BREAKER, MCCB and MICRO_RELAY, any requested service type is accepted,
                // whether or not it is one of the current types listed above.
                case LoadType.BREAKER:
                    isAvailable = true;
                    break;

                case LoadType.MCCB:
                    isAvailable = true;
                    break;

                case LoadType.MICRO_RELAY:
                    isAvailable = true;
                    break;
            }

            // Returns false for UNKNOW, for unmatched types in the listed cases, and for any load
            // code that has no case.
            return isAvailable;
        }
    }
}
