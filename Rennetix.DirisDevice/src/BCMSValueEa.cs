using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class BCMSValueEa : BCMSValue
    {
        #region Constructors
        /// <summary>
        /// 
        /// </summary>
        public BCMSValueEa()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEa(), null);
        }
        #endregion

        #region Abstract Method Implementation

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue refModBV = m_protoValue as ModBusValue;
            // The words are combined as high × 0x10000 + low, then × 1000.
            UInt64 value =((UInt64)refModBV.ValueAsRegisters[1] * 0x10000 + (UInt64)refModBV.ValueAsRegisters[0]) * 1000;
            (GetOrCreateServiceValue(cacheParam, typeof(CEa)) as CEa).Wh = value;
        }
        #endregion

        public override bool CheckTheAvailablityOfThisService(Protocol.ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            //Specification  : IQ1 presence.    
            //read operation from  device only IQ1 presence value ( address 0x1A9) and info power type of EA (0x1A8) 
            ushort[] answer = null;
            bool serviceAvailable = false;
            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;

            answer = protocolMB.ReadOperation(0x1A8, 0x2);
            if (answer != null)
            {
                // analyse answer 
                if ((((answer[1] & 0x01) != 0x01)) &&
                        (((answer[0] & 0x0800) == 0x0800)
                    ||  ((answer[0] & 0x1000) == 0x1000)))
                    serviceAvailable = true;
            }
            return serviceAvailable;
        }

    }
}
