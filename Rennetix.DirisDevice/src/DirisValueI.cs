/*
 * Turns a two-word Modbus current reading into a CI service value and decides which current
 * services each network type code exposes. Both constructors attach the same raw and service
 * objects, and the XML one first hands its node to the base class.
 */
using System;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValueI : DirisValueMetrology
    {
		/// <summary>
		/// Copies the raw reading into MilliAmps with no scaling.
		/// </summary>
		protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CI).MilliAmps = (m_protoValue as TwoWordsModBusValue).DoubleValue;
        }


		public DirisValueI() : base()
		{
		    m_protoValue = new TwoWordsModBusValue();
		    m_serviceValue = new CI();
		}

        public DirisValueI(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CI();
        }

        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool retValue = false;
            // Codes 0 and 1 allow only the phase 1 current, 2 and 3 add phases 2 and 3, 4 and 5
            // accept any service type, and any other code accepts none.
            switch (networkType)
			{
				case 0: // 1p/1w + n
					if (serviceType == typeof(II1Inst))
					{
						retValue = true;
					}
					break;
				case 1: // 1p/1w
					if (serviceType == typeof(II1Inst))
					{
						retValue = true;
					}
					break;
				case 2: // 1p/2w + n
                    if ((serviceType == typeof(II1Inst)) || (serviceType == typeof(II2Inst)) || (serviceType == typeof(II3Inst)))
					{
						retValue = true;
					}
					break;
				case 3: // 1p/2w
                    if ((serviceType == typeof(II1Inst)) || (serviceType == typeof(II2Inst)) || (serviceType == typeof(II3Inst)))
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
