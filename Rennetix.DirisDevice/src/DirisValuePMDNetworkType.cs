/*
 * Maps the one-word network type register onto NetworkB30Type and stores the result in the service
 * value.
 */
using System;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDNetworkType : DeviceValue
    {
        public DirisValuePMDNetworkType()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CNetworkType();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The UInt16 cast narrows SingleValue before the code lookup.
            UInt16 networkTypeVal = (UInt16)(m_protoValue as OneWordModBusValue).SingleValue;
            NetworkB30Type networkType = GetNetworkType(networkTypeVal);

            (m_serviceValue as CNetworkType).NetworkType = networkType;
        }

        /// <summary>
        /// Codes 0 to 6 map in order to the seven types listed. Any other code keeps the default,
        /// so 7 or 65535 reads as SINGLE_PHASE_2W, the same as 0.
        /// </summary>
        private NetworkB30Type GetNetworkType(UInt16 networkTypeVal)
        {
            NetworkB30Type networkType = NetworkB30Type.SINGLE_PHASE_2W;

            switch (networkTypeVal)
            {
                case (UInt16)0:
                    networkType = NetworkB30Type.SINGLE_PHASE_2W;
                    break;

                case (UInt16)1:
                    networkType = NetworkB30Type.SINGLE_PHASE_3W;
                    break;

                case (UInt16)2:
                    networkType = NetworkB30Type.DOUBLE_PHASE_3W;
                    break;

                case (UInt16)3:
                    networkType = NetworkB30Type.THREE_PHASE_3W;
                    break;

                case (UInt16)4:
                    networkType = NetworkB30Type.THREE_PHASE_4W;
                    break;

                case (UInt16)5:
                    networkType = NetworkB30Type.THREE_PHASE_4W_2CT;
                    break;

                case (UInt16)6:
                    networkType = NetworkB30Type.THREE_PHASE_4W_3CT;
                    break;
            }

            return networkType;
        }
    }
}
