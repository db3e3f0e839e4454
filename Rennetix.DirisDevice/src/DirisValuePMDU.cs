/*
 * Turns a two-word Modbus voltage reading into a CU service value and decides, per load type,
 * which voltage services exist. The constructors attach a TwoWordsModBusValue and register the CU
 * through SetServiceValue, and the XML one first hands its node to the base class. Each update
 * writes millivolts into the object GetOrCreateServiceValue returns for the cache parameter and
 * the CU type. The unbalanced and partially balanced load types expose V1, V2 or U12 families,
 * while the balanced types expose U12, U23 and U31 families and, in two of them, IUSysInst.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Services.Quality;
using System.Xml.Linq;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDU : DirisValuePMDMetrology
    {
        /// <summary>
        /// The base part is built without an XML node, and the raw value and CU service value are
        /// then attached.
        /// </summary>
        public DirisValuePMDU()
        {
            this.m_protoValue = new TwoWordsModBusValue();
            this.SetServiceValue(new CU());
        }

        /// <summary>
        /// The base constructor runs with the node before this body sets the raw and service
        /// objects.
        /// </summary>
        public DirisValuePMDU(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new TwoWordsModBusValue();
            this.SetServiceValue(new CU());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Multiplies the raw reading by 10, so 23000 becomes 230000 mV, and stores it on the
            // object returned for this cache parameter, not on a fixed field.
            var value = GetOrCreateServiceValue(cacheParam, typeof(CU));
            (value as CU).MilliVolts = (m_protoValue as TwoWordsModBusValue).DoubleValue * 10.0;
        }

        /// <summary>
        /// Returns true only when serviceType is one of the types listed for the load type. The
        /// comparison is by exact Type with ==, so a derived or implementing type does not match.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            bool retValue = false;
            // The ushort is cast to LoadType, and numbers outside the enum reach the default
            // branch and expose nothing, as LT_Undefined does.
            switch ((LoadType)loadType)
            {
                case LoadType.LT_Undefined:
                    retValue = false;
                    break;
                // The seven V1 services: Inst, AvgMax, Avg, Max, Min, AvgMin and H1Norm.
                case LoadType.LT_Unbalanced: // Single phase
                    if (
                    (serviceType == typeof(IV1Inst))
                        || (serviceType == typeof(IV1AvgMaxInst))
                        || (serviceType == typeof(IV1AvgInst))
                        || (serviceType == typeof(IV1MaxInst))
                        || (serviceType == typeof(IV1MinInst))
                        || (serviceType == typeof(IV1AvgMinInst))
                        || (serviceType == typeof(IV1H1NormInst))
                    )
                    {
                        retValue = true;
                    }
                    break;
                // The same seven variants as the unbalanced case, but for U12 instead of V1, so
                // IV1Inst returns false here.
                case LoadType.LT_PartiallyBalanced_LineNeutral:// services for 1 phase + neutral not available
                    if (
                    (serviceType == typeof(IU12Inst))
                        || (serviceType == typeof(IU12AvgMaxInst))
                        || (serviceType == typeof(IU12AvgInst))
                        || (serviceType == typeof(IU12MaxInst))
                        || (serviceType == typeof(IU12MinInst))
                        || (serviceType == typeof(IU12AvgMinInst))
                        || (serviceType == typeof(IU12H1NormInst))
                    )
                    {
                        retValue = true;
                    }
                    break;
                // Six variants each (Inst, Avg, Max, Min, AvgMax, AvgMin) for V1, V2 and U12, plus
                // H1Norm for V1 and U12 only, 20 types in all. V2 gets no H1Norm, so IV2H1NormInst
                // returns false.
                case LoadType.LT_PartiallyBalanced_LineLine: // 2 phases + N
                    if (
                    (serviceType == typeof(IV1Inst))
                        || (serviceType == typeof(IV2Inst))
                        || (serviceType == typeof(IU12Inst))
                        || (serviceType == typeof(IV1AvgInst))
                        || (serviceType == typeof(IV2AvgInst))
                        || (serviceType == typeof(IU12AvgInst))
                        || (serviceType == typeof(IV1MaxInst))
                        || (serviceType == typeof(IV2MaxInst))
                        || (serviceType == typeof(IU12MaxInst))
                        || (serviceType == typeof(IV1MinInst))
                        || (serviceType == typeof(IV2MinInst))
                        || (serviceType == typeof(IU12MinInst))
                        || (serviceType == typeof(IV1AvgMaxInst))
                        || (serviceType == typeof(IV2AvgMaxInst))
                        || (serviceType == typeof(IU12AvgMaxInst))
                        || (serviceType == typeof(IV1AvgMinInst))
                        || (serviceType == typeof(IV2AvgMinInst))
                        || (serviceType == typeof(IU12AvgMinInst))
                        || (serviceType == typeof(IV1H1NormInst))
                        || (serviceType == typeof(IU12H1NormInst))
                    )
                    {
                        retValue = true;
                    }
                    break;
                // Six variants each for U12, U23 and U31, plus H1Norm for U12 alone, 19 types.
                // IUSysInst is not listed, so it returns false here, and no V types are exposed.
                case LoadType.LT_Balanced: // 3 phases + N
                    if (
                    (serviceType == typeof(IU12Inst))
                        || (serviceType == typeof(IU23Inst))
                        || (serviceType == typeof(IU31Inst))
                        || (serviceType == typeof(IU12AvgInst))
                        || (serviceType == typeof(IU23AvgInst))
                        || (serviceType == typeof(IU31AvgInst))
                        || (serviceType == typeof(IU12MaxInst))
                        || (serviceType == typeof(IU23MaxInst))
                        || (serviceType == typeof(IU31MaxInst))
                        || (serviceType == typeof(IU12MinInst))
                        || (serviceType == typeof(IU23MinInst))
                        || (serviceType == typeof(IU31MinInst))
                        || (serviceType == typeof(IU12AvgMaxInst))
                        || (serviceType == typeof(IU23AvgMaxInst))
                        || (serviceType == typeof(IU31AvgMaxInst))
                        || (serviceType == typeof(IU12AvgMinInst))
                        || (serviceType == typeof(IU23AvgMinInst))
                        || (serviceType == typeof(IU31AvgMinInst))

                        || (serviceType == typeof(IU12H1NormInst))
                    )
                    {
                        retValue = true;
                    }
                    break;
                // The 18 U12, U23 and U31 variants, IUSysInst, and H1Norm for U12 and U23, 21
                // types. For example, IUSysInst is true here but false under LT_Balanced, and
                // IU31H1NormInst is false here.
                case LoadType.LT_Balanced_LineNeutral:// services for 3 phases + neutral not available
                    if (
                    (serviceType == typeof(IU12Inst))
                        || (serviceType == typeof(IU23Inst))
                        || (serviceType == typeof(IU31Inst))
                        || (serviceType == typeof(IUSysInst))
                        || (serviceType == typeof(IU12AvgInst))
                        || (serviceType == typeof(IU23AvgInst))
                        || (serviceType == typeof(IU31AvgInst))
                        || (serviceType == typeof(IU12MaxInst))
                        || (serviceType == typeof(IU23MaxInst))
                        || (serviceType == typeof(IU31MaxInst))
                        || (serviceType == typeof(IU12MinInst))
                        || (serviceType == typeof(IU23MinInst))
                        || (serviceType == typeof(IU31MinInst))
                        || (serviceType == typeof(IU12AvgMaxInst))
                        || (serviceType == typeof(IU23AvgMaxInst))
                        || (serviceType == typeof(IU31AvgMaxInst))
                        || (serviceType == typeof(IU12AvgMinInst))
                        || (serviceType == typeof(IU23AvgMinInst))
                        || (serviceType == typeof(IU31AvgMinInst))
                        || (serviceType == typeof(IU12H1NormInst))
                        || (serviceType == typeof(IU23H1NormInst))
                    )
                    {
                        retValue = true;
                    }
                    break;
                // The same 18 variants and IUSysInst, with H1Norm for all of U12, U23 and U31, 22
                // types.
                case LoadType.LT_Balanced_LineLine:
                    if (
                    (serviceType == typeof(IU12Inst))
                        || (serviceType == typeof(IU23Inst))
                        || (serviceType == typeof(IU31Inst))
                        || (serviceType == typeof(IUSysInst))
                        || (serviceType == typeof(IU12AvgInst))
                        || (serviceType == typeof(IU23AvgInst))
                        || (serviceType == typeof(IU31AvgInst))
                        || (serviceType == typeof(IU12MaxInst))
                        || (serviceType == typeof(IU23MaxInst))
                        || (serviceType == typeof(IU31MaxInst))
                        || (serviceType == typeof(IU12MinInst))
                        || (serviceType == typeof(IU23MinInst))
                        || (serviceType == typeof(IU31MinInst))
                        || (serviceType == typeof(IU12AvgMaxInst))
                        || (serviceType == typeof(IU23AvgMaxInst))
                        || (serviceType == typeof(IU31AvgMaxInst))
                        || (serviceType == typeof(IU12AvgMinInst))
                        || (serviceType == typeof(IU23AvgMinInst))
                        || (serviceType == typeof(IU31AvgMinInst))
                        || (serviceType == typeof(IU12H1NormInst))
                        || (serviceType == typeof(IU23H1NormInst))
                        || (serviceType == typeof(IU31H1NormInst))
                    )
                    {
                        retValue = true;
                    }
                    break;
                // All three single variants accept any service type, so they are the only load
                // types that allow IUSysInst and all V services together.
                case LoadType.LT_Single: // 1P/1W + N
                    retValue = true;
                    break;
                case LoadType.LT_Single_LineNeutral:
                    retValue = true;
                    break;
                case LoadType.LT_Single_LineLine:
                    retValue = true;
                    break;
                default:
                    break;
            }
            return retValue;
        }

    }
}
