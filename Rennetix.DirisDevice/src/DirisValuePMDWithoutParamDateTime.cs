/*
 * Performs the same seconds-since-reference conversion as DirisValuePMDDateTime, but writes into
 * the single CDateTime made by the constructor instead of one chosen by cacheParam, and keeps its
 * own static reference instant.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDWithoutParamDateTime : DeviceValue
    {
        public DirisValuePMDWithoutParamDateTime() : base() {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CDateTime();
        }

        /// <summary>
        /// Not readonly, so reassigning it moves every later conversion made by this class.
        /// </summary>
        public static DateTime DATETIMEOF2000 = new DateTime(2000, 1, 1, 0, 0, 0);

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CDateTime).DateTimeValue = DateTimeFromSecondsSince2000((m_protoValue as TwoWordsModBusValue).DoubleValue);
        }

        public static DateTime DateTimeFromSecondsSince2000(double seconds)
        {
            DateTime dtTemp = DATETIMEOF2000;
            dtTemp = dtTemp.AddSeconds(seconds);
            return dtTemp;
        }
    }
}
