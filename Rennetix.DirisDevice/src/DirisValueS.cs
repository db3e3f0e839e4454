/*
 * Turns a two-word Modbus reading into the va property of a CS service value and decides which CS
 * services each network type code exposes. Both constructors attach the same raw and service
 * objects, and the XML one first passes its node to the base class.
 */
using System;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValueS : DirisValueMetrology
    {
        /// <summary>
        /// Scales the raw reading by 10, so a raw 1500 is stored as 15000.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CS).va = (m_protoValue as TwoWordsModBusValue).DoubleValue * 10.0;
        }

        public DirisValueS()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CS();
        }

        public DirisValueS(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CS();
        }

        /// <summary>
        /// Test if a NetworkType service is connected
        /// </summary>
        /// <param name="networkType">Type of the connected NetworkType</param>
        /// <returns>return true if ok, false if not</returns>
        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool retValue = false;
            // Codes 0 to 3 expose only ISSumInst, 4 and 5 accept any service type, and any other
            // code accepts none. The match is by exact Type, so code 1 with ISSumInst gives true
            // and code 1 with any other type gives false.
            switch (networkType)
            {
                case 0: // 1p/1w + n
                    if (serviceType == typeof(ISSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 1: // 1p/1w
                    if (serviceType == typeof(ISSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 2: // 1p/2w + n
                    if (serviceType == typeof(ISSumInst))
                    {
                        retValue = true;
                    }
                    break;
                case 3: // 1p/2w
                    if (serviceType == typeof(ISSumInst))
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
