/*
 * Reads a two-word Modbus value as seconds and stores it as the TimeSpanValue of the CTimeCounter
 * that GetOrCreateServiceValue returns for the refresh's cacheParam; a raw 90 becomes one minute
 * thirty seconds.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTimeCounter : DirisValuePMDMetrology
    {

        
        public DirisValuePMDTimeCounter()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CTimeCounter(), null);
        }
        
        /// <summary>
        /// The XML node goes to the DirisValuePMDMetrology base before the proto and service values
        /// are set.
        /// </summary>
        public DirisValuePMDTimeCounter(XElement xml_node_param) : base(xml_node_param) { 
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CTimeCounter(), null);
        }
        
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CTimeCounter)) as CTimeCounter).TimeSpanValue = TimeSpan.FromSeconds((m_protoValue as TwoWordsModBusValue).DoubleValue);
        }
    }
}
