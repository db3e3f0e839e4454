/*
 * Copies one Modbus register, as an integer, into the LoadNumber of a CLoadNumber service value.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDLoadNumber : DeviceValue
    {
        #region Constructors
        /// <summary>
        /// 
        /// </summary>
        public DirisValuePMDLoadNumber()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CLoadNumber();
        }
        #endregion
        #region Abstract Method Implementation
        /// <summary>
        /// 
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CLoadNumber).LoadNumber = (int)(m_protoValue as OneWordModBusValue).SingleValue;
        }
        #endregion
    }
}
