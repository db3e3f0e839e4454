/*
 * Turns a one-word Modbus register into a phase angle held by a CPhi service value and decides
 * which fundamental angle services a load type exposes. The constructors register the CPhi through
 * SetServiceValue instead of assigning the field. Each update writes not to a fixed field but to
 * the object GetOrCreateServiceValue returns for the cache parameter and the CPhi type.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Quality;
using System.Xml.Linq;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDPhi : DirisValuePMDMetrology
    {

        public DirisValuePMDPhi()
        {
            this.m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CPhi());
        }

        public DirisValuePMDPhi(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CPhi());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The Int16 IntValue is divided by 10, so angles can be negative: a raw -905 gives
            // -90.5 degrees.
            var value = GetOrCreateServiceValue(cacheParam, typeof(CPhi));
            (value as CPhi).Degree = (m_protoValue as OneWordModBusValue).IntValue / 10.0f;
        }

        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            bool retValue = false;
            // The ushort is cast to LoadType, and a number with no matching member falls to the
            // default branch and exposes nothing, as LT_Undefined does.
            switch ((LoadType)loadType)
            {
                case LoadType.LT_Undefined:
                    retValue = false;
                    break;
                // A single unbalanced load exposes only the phase 1 current and voltage angles.
                case LoadType.LT_Unbalanced: // Single phase
                    if ((serviceType == typeof(II1H1AngleInst)) || (serviceType == typeof(IV1H1AngleInst)))
                    {
                        retValue = true;
                    }
                    break;
                // Adds the U12 angle to the unbalanced pair.
                case LoadType.LT_PartiallyBalanced_LineNeutral:
                    if ((serviceType == typeof(II1H1AngleInst)) || (serviceType == typeof(IV1H1AngleInst)) || (serviceType == typeof(IU12H1AngleInst)))
                    {
                        retValue = true;
                    }
                    break;
                // Exposes current and voltage angles for phases 1 and 2 and the neutral, plus the
                // U12 angle.
                case LoadType.LT_PartiallyBalanced_LineLine:
                    if ((serviceType == typeof(II1H1AngleInst)) || (serviceType == typeof(II2H1AngleInst)) || (serviceType == typeof(IInH1AngleInst)) || (serviceType == typeof(IV1H1AngleInst)) || (serviceType == typeof(IV2H1AngleInst)) || (serviceType == typeof(IVnH1AngleInst)) || (serviceType == typeof(IU12H1AngleInst)))
                    {
                        retValue = true;
                    }
                    break;
                // The three balanced variants share one list: the three phase current angles and
                // the U12, U23 and U31 angles, with no V angle at all.
                case LoadType.LT_Balanced: // 3 phases + N
                    if ((serviceType == typeof(II1H1AngleInst)) || (serviceType == typeof(II2H1AngleInst)) || (serviceType == typeof(II3H1AngleInst)) || (serviceType == typeof(IU12H1AngleInst)) || (serviceType == typeof(IU23H1AngleInst)) || (serviceType == typeof(IU31H1AngleInst)))
                    {
                        retValue = true;
                    }
                    break;
                case LoadType.LT_Balanced_LineNeutral:
                    if ((serviceType == typeof(II1H1AngleInst)) || (serviceType == typeof(II2H1AngleInst)) || (serviceType == typeof(II3H1AngleInst)) || (serviceType == typeof(IU12H1AngleInst)) || (serviceType == typeof(IU23H1AngleInst)) || (serviceType == typeof(IU31H1AngleInst)))
                    {
                        retValue = true;
                    }
                    break;
                case LoadType.LT_Balanced_LineLine:
                    if ((serviceType == typeof(II1H1AngleInst)) || (serviceType == typeof(II2H1AngleInst)) || (serviceType == typeof(II3H1AngleInst)) || (serviceType == typeof(IU12H1AngleInst)) || (serviceType == typeof(IU23H1AngleInst)) || (serviceType == typeof(IU31H1AngleInst)))
                    {
                        retValue = true;
                    }
                    break;
                // All three single variants accept any service type.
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
