/*
 * Copies a two-word Modbus value into the MilliAmps of a CI service value.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueIMinMaxA14 : DeviceValue
    {
        #region Constructors
        /// <summary>
        /// 
        /// </summary>
        public DirisValueIMinMaxA14()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CI();

        }
        #endregion
        #region Abstract Method Implementation

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // The copy happens only while both fields still hold the types set in the constructor;
            // otherwise the service value is left untouched.
            if (m_protoValue is TwoWordsModBusValue && m_serviceValue is CI)
            {
                (m_serviceValue as CI).MilliAmps = (m_protoValue as TwoWordsModBusValue).DoubleValue;
            }
        }
        #endregion

    }
}
