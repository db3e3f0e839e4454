/*
 * Turns a two-register Modbus value into a CFreq by dividing it by 1000. Both constructors set up
 * the same protocol and service pair and differ only in which base constructor runs.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDF : DirisValuePMDMetrology
    {
        #region PUBLIC PART

        public DirisValuePMDF() : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CFreq());
        }

        public DirisValuePMDF(System.Xml.Linq.XElement xml_node_param)
        : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CFreq());
        }
        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            CFreq current = GetOrCreateServiceValue(cacheParam, typeof(CFreq)) as CFreq;
            // A raw 50000 becomes 50 Hz. Other frequency readers in this module divide by 10 or
            // 100 instead.
            current.Hz = (m_protoValue as TwoWordsModBusValue).DoubleValue / 1000;
        }
        #endregion //DeviceValue Overrides

        #endregion //PUBLIC PART
    }
}
