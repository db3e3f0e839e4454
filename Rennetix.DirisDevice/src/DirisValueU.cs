/*
 * Turns a two-word Modbus voltage reading into a CU service value and decides which voltage
 * services each network type code exposes. Both constructors attach the same raw and service
 * objects, and the XML one first passes its node to the base class.
 */
using System;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValueU : DirisValueMetrology
    {
        /// <summary>
        /// Multiplies by 10 to get millivolts, so a raw 23000 becomes 230000 mV.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CU).MilliVolts = (m_protoValue as TwoWordsModBusValue).DoubleValue * 10.0;
        }


        public DirisValueU()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CU();
        }

        public DirisValueU(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CU();
        }

        /// <summary>
        /// Test if a NetworkType service is connected
        /// </summary>
        /// <param name="networkType">Type of the connected NetworkType</param>
        /// <returns>return true if ok, false if not</returns>
        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool retValue = false;
            // Code 0 exposes only IV1Inst, 1 only IU12Inst, and 2 and 3 IU12Inst, IU23Inst and
            // IU31Inst. Codes 4 and 5 accept any type, and other codes accept none. Unlike
            // DirisValueNetworkU, the full ushort is switched on here, and the mapping starts at
            // code 0.
            switch (networkType)
            {
                case 0: // 1p/1w + n
                    if (serviceType == typeof(IV1Inst))
                    {
                        retValue = true;
                    }
                    break;
                case 1: // 1p/1w
                    if (serviceType == typeof(IU12Inst))
                    {
                        retValue = true;
                    }
                    break;
                case 2: // 1p/2w + n
                    if ((serviceType == typeof(IU12Inst)) || (serviceType == typeof(IU23Inst)) || (serviceType == typeof(IU31Inst)))
                    {
                        retValue = true;
                    }
                    break;
                case 3: // 1p/2w
                    if ((serviceType == typeof(IU12Inst)) || (serviceType == typeof(IU23Inst)) || (serviceType == typeof(IU31Inst)))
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
