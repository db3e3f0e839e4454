/*
 * Publishes an active-power reading from a two-register Modbus value as CP.Watts and limits which
 * power services a device offers per network type. Both constructors pair a TwoWordsModBusValue
 * with a CP, because UpdateServiceValue casts to exactly those types. The XML constructor also
 * runs the base setup from the node.
 */
using System;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValueP : DirisValueMetrology
    {
        /// <summary>
        /// Multiplies the decoded value by 10 before storing; a DoubleValue of 1234 gives 12340
        /// Watts.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam=null)
        {
            (m_serviceValue as CP).Watts = Convert.ToDouble((m_protoValue as TwoWordsModBusValue).DoubleValue * 10);
        }

        /// <summary>
        /// Without an XML node the base parsing is skipped, but the proto and service value types
        /// must match the XML constructor for UpdateServiceValue to work.
        /// </summary>
        public DirisValueP()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CP();
        }

        public DirisValueP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CP();
        }

        /// <summary>
        /// Wye, delta and both ratio types offer only the total power service IPSumInst. Single
        /// phase and TNC accept any service type, and any other network type returns false.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool available = false;
            switch ((CAppState.NETWORK_TYPE)networkType)
            {
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_WYE:
                    if (serviceType == typeof(IPSumInst))
                    {
                        available = true;
                    }
                    break;
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_DELTA:
                    if (serviceType == typeof(IPSumInst))
                    {
                        available = true;
                    }
                    break;
               case CAppState.NETWORK_TYPE.NETWORK_TYPE_RATIO_DELTA:
                    if (serviceType == typeof(IPSumInst))
                    {
                        available = true;
                    }
                    break;
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_RATIO_WYE:
                    if (serviceType == typeof(IPSumInst))
                    {
                        available = true;
                    }
                    break;
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_SINGLE_PHASE:
                    available = true;
                    break;
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_TNC:
                    available = true;
                    break;
            }
            return available;
        }
    }
}
