/*
 * Turns a two-word Modbus value counting seconds since DATETIMEOF2000 into a CDateTime obtained
 * through GetOrCreateServiceValue with the refresh's cacheParam.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDDateTime : DirisValuePMDMetrology
    {
        /// <summary>
        /// Public, static and not readonly, so assigning it shifts every later conversion in this
        /// class.
        /// </summary>
        public static DateTime DATETIMEOF2000 = new DateTime(2000, 1, 1, 0, 0, 0);

        public DirisValuePMDDateTime() : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CDateTime(), null);
        }
        
        public DirisValuePMDDateTime(XElement xml_node_param) : base(xml_node_param) { 
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CDateTime(), null);
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CDateTime)) as CDateTime).DateTimeValue = DateTimeFromSecondsSince2000((m_protoValue as TwoWordsModBusValue).DoubleValue);
        }


        /// <summary>
        /// 86400 seconds gives the reference plus one day; AddSeconds throws
        /// ArgumentOutOfRangeException when the result leaves DateTime's range.
        /// </summary>
        public static DateTime DateTimeFromSecondsSince2000(double seconds)
        {
            DateTime dtTemp = DirisValuePMDDateTime.DATETIMEOF2000;
            dtTemp = dtTemp.AddSeconds(seconds);
            return dtTemp;
        }
    }
}
