/*
 * Turns a two-register Modbus value into a CEs in VAh by multiplying the raw value by 1000. Both
 * constructors set up the same protocol and service pair and differ only in which base constructor
 * runs.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDEs : DirisValuePMDMetrology
    {
        #region PUBLIC PART

        public DirisValuePMDEs() : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEs());
        }

        public DirisValuePMDEs(System.Xml.Linq.XElement xml_node_param)
        : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEs());
        }
        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Get PMD Current Day ES, transform it into CEs and store it as service Value
            CEs current = GetOrCreateServiceValue(cacheParam, typeof(CEs)) as CEs;
            // A raw 7 becomes 7,000 VAh. The result is written to the CEs that
            // GetOrCreateServiceValue returns for the given cacheParam.
            current.VAh = (m_protoValue as TwoWordsModBusValue).UIntValue * 1000UL;
        }
        #endregion //DeviceValue Overrides

        #endregion //PUBLIC PART
    }
}
