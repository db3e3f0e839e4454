/*
 * Turns a two-word Modbus voltage reading into a CU service value and decides which network
 * voltage services a network type code exposes. The constructors attach the raw and service
 * objects, and the XML one first hands its node to the base class. The availability check looks at
 * only one byte of the code. Code 0 exposes nothing, and codes 1 to 5 carry the mappings.
 */
using System;
using System.Text;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkU : DirisValueMetrology
    {
        /// <summary>
        /// Multiplies by 10 to get millivolts, so a raw 23000 becomes 230000 mV.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CU).MilliVolts = (m_protoValue as TwoWordsModBusValue).DoubleValue * 10.0;
        }


        public DirisValueNetworkU(): base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CU();
        }

        public DirisValueNetworkU(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CU();
        }

        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool retValue = false;
            // On a little-endian machine this keeps only the low byte, so a code of 0x0103 is
            // treated as 3.
            networkType = BitConverter.GetBytes(networkType)[0];
            switch (networkType)
            {
                case 0:
                    retValue = false;
                    break;
                // Codes 1 to 4 each expose a fixed set of types, compared by exact Type, so code 2
                // with INetworkU12Inst is true and code 2 with INetworkV1Inst is false.
                case 1: // 1p/1w + n
                    if ((serviceType == typeof(INetworkV1Inst)) || (serviceType == typeof(INetworkVnInst)))
                    {
                        retValue = true;
                    }
                    break;
                case 2: // 1p/1w
                    if (serviceType == typeof(INetworkU12Inst))
                    {
                        retValue = true;
                    }
                    break;
                case 3: // 1p/2w + n
                    if ((serviceType == typeof(INetworkU12Inst)) || (serviceType == typeof(INetworkV1Inst)) || (serviceType == typeof(INetworkV2Inst)) || (serviceType == typeof(INetworkVnInst)))
                    {
                        retValue = true;
                    }
                    break;
                case 4: // 1p/2w
                    if ((serviceType == typeof(INetworkU12Inst)) || (serviceType == typeof(INetworkU23Inst)) || (serviceType == typeof(INetworkU31Inst)))
                    {
                        retValue = true;
                    }
                    break;
                // Code 5 accepts any service type, while 0 and codes above 5 accept none.
                case 5: // 3p/3w + n
                    retValue = true;
                    break;
                default:
                    break;
            }
            return retValue;
        }
    }
}
