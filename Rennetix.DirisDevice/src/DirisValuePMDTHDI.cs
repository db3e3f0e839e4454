/*
 * Decodes a one-word Modbus value into a CTHD percentage and limits which ITHDI service types are
 * offered for each LoadType. UpdateServiceValue writes into the CTHD returned by
 * GetOrCreateServiceValue for the refresh's cacheParam, while GetServiceAvailablity answers per
 * service interface type from a fixed list per load type.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;
using System.Xml.Linq;
using Rennetix.Services.Statistic;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTHDI : DirisValuePMDMetrology
    {
        
        public DirisValuePMDTHDI() : base()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CTHD(), null);
        }
        
        /// <summary>
        /// The XML node goes to the DirisValuePMDMetrology base first; the proto value and CTHD are
        /// then set as in the parameterless constructor.
        /// </summary>
        public DirisValuePMDTHDI(XElement xml_node_param) : base(xml_node_param) { 
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CTHD(), null);
        }
        
        /// <summary>
        /// Dividing by 100d yields a double and keeps the fraction: a raw 1234 gives 12.34 percent.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CTHD)) as CTHD).Percent = (m_protoValue as OneWordModBusValue).SingleValue / 100d;
        }
        
        /// <summary>
        /// Returns true only when serviceType appears in the list for the given load type. T1P and
        /// any loadType value without a case return false. The channel-1 list holds the max, min
        /// and their date types, and the three-channel list repeats these for channels 1, 2 and 3.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            bool bResult = false;
            // Casting an unknown ushort to LoadType does not throw; it matches no case and leaves
            // bResult false.
            switch ((LoadType)loadType)
            {
                case LoadType.T1P:
                    bResult = false;
                    break;
                // T1P1N and T2P allow only ITHDI1MaxInst, ITHDI1DateMaxInst, ITHDI1MinInst and
                // ITHDI1DateMinInst.
                case LoadType.T1P1N:
                    if ((serviceType == typeof(ITHDI1MaxInst)) ||
                        (serviceType == typeof(ITHDI1DateMaxInst)) ||
                        (serviceType == typeof(ITHDI1MinInst)) ||
                        (serviceType == typeof(ITHDI1DateMinInst)))
                    {
                        bResult = true;
                    }
                    break;
                case LoadType.T2P:
                    if ((serviceType == typeof(ITHDI1MaxInst)) ||
                        (serviceType == typeof(ITHDI1DateMaxInst)) ||
                        (serviceType == typeof(ITHDI1MinInst)) ||
                        (serviceType == typeof(ITHDI1DateMinInst)))
                    {
                        bResult = true;
                    }
                    break;
                // Three phases without neutral exposes channels 1 to 3, with no neutral channel.
                case LoadType.T3P:
                    if ((serviceType == typeof(ITHDI1MaxInst)) ||
                        (serviceType == typeof(ITHDI2MaxInst)) ||
                        (serviceType == typeof(ITHDI3MaxInst)) ||
                        (serviceType == typeof(ITHDI1DateMaxInst)) ||
                        (serviceType == typeof(ITHDI2DateMaxInst)) ||
                        (serviceType == typeof(ITHDI3DateMaxInst)) ||
                        (serviceType == typeof(ITHDI1MinInst)) ||
                        (serviceType == typeof(ITHDI2MinInst)) ||
                        (serviceType == typeof(ITHDI3MinInst)) ||
                        (serviceType == typeof(ITHDI1DateMinInst)) ||
                        (serviceType == typeof(ITHDI2DateMinInst)) ||
                        (serviceType == typeof(ITHDI3DateMinInst)))
                    {
                        bResult = true;
                    }
                    break;
                // Same twelve channel 1–3 types as T3P, and T4P repeats them; the three lists are
                // separate copies and must each be edited.
                case LoadType.T3P1N:
                    if ((serviceType == typeof(ITHDI1MaxInst)) ||
                        (serviceType == typeof(ITHDI2MaxInst)) ||
                        (serviceType == typeof(ITHDI3MaxInst)) ||
                        (serviceType == typeof(ITHDI1DateMaxInst)) ||
                        (serviceType == typeof(ITHDI2DateMaxInst)) ||
                        (serviceType == typeof(ITHDI3DateMaxInst)) ||
                        (serviceType == typeof(ITHDI1MinInst)) ||
                        (serviceType == typeof(ITHDI2MinInst)) ||
                        (serviceType == typeof(ITHDI3MinInst)) ||
                        (serviceType == typeof(ITHDI1DateMinInst)) ||
                        (serviceType == typeof(ITHDI2DateMinInst)) ||
                        (serviceType == typeof(ITHDI3DateMinInst)))
                    {
                        bResult = true;
                    }
                    break;
                case LoadType.T4P:
                    if ((serviceType == typeof(ITHDI1MaxInst)) ||
                        (serviceType == typeof(ITHDI2MaxInst)) ||
                        (serviceType == typeof(ITHDI3MaxInst)) ||
                        (serviceType == typeof(ITHDI1DateMaxInst)) ||
                        (serviceType == typeof(ITHDI2DateMaxInst)) ||
                        (serviceType == typeof(ITHDI3DateMaxInst)) ||
                        (serviceType == typeof(ITHDI1MinInst)) ||
                        (serviceType == typeof(ITHDI2MinInst)) ||
                        (serviceType == typeof(ITHDI3MinInst)) ||
                        (serviceType == typeof(ITHDI1DateMinInst)) ||
                        (serviceType == typeof(ITHDI2DateMinInst)) ||
                        (serviceType == typeof(ITHDI3DateMinInst)))
                    {
                        bResult = true;
                    }
                    break;
                // The last three load types return true for every serviceType, without checking
                // it.
                case LoadType.T1P1N2P:
                    bResult = true;
                    break;
                case LoadType.T3P2N:
                    bResult = true;
                    break;
                case LoadType.T3P3N:
                    bResult = true;
                    break;
            }
            return bResult;
        }
    }
}
