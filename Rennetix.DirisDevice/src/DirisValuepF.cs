/*
 * Turns a two-word Modbus reading into the CosPhi of a CpF service value and decides which CpF
 * services each network type code exposes. Both constructors attach the same raw and service
 * objects, and the XML one first hands its node to the base class.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValuepF : DirisValueMetrology
    {
        /// <summary>
        /// Divides by 1000, so a raw 870 gives a CosPhi of 0.87.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CpF).CosPhi = (m_protoValue as TwoWordsModBusValue).DoubleValue / 1000.0;
        }

        public DirisValuepF()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CpF();
        }

        public DirisValuepF(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CpF();
        }

        /// <summary>
        /// Test if a connectedService is linked to this value
        /// </summary>
        /// <param name="serviceType">The service type</param>
        /// <returns>return true if ok, false if not</returns>
        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool retValue = false;
            // Codes 0 to 3 expose only IpFSumInst, 4 and 5 accept any service type, and other
            // codes accept none. The check is an exact Type comparison, so code 3 with IpFSumInst
            // is true and code 3 with any other type is false.
            switch (networkType)
            {
                case 0: // 1p/1w + n
                    if (serviceType == typeof(IpFSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 1: // 1p/1w
                    if (serviceType == typeof(IpFSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 2: // 1p/2w + n
                    if (serviceType == typeof(IpFSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 3: // 1p/2w
                    if (serviceType == typeof(IpFSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 4: // 3p/3w + n
                    retValue = true;
                    break;
                case 5: // 3p/4w
                    retValue = true;
                    break;
                default:
                    break;
            }
            return retValue;
        }
    }
}
