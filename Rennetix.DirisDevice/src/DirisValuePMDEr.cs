/*
 * Turns a two-register Modbus value into a CEr in Varh by multiplying the raw value by 1000. Both
 * constructors set up the same protocol and service pair and differ only in which base constructor
 * runs.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDEr : DirisValuePMDMetrology
    {
        #region PUBLIC PART

        public DirisValuePMDEr()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEr());
        }

        public DirisValuePMDEr(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEr());
        }
        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Get PMD Current Day ER, transform it into CEr and store it as service Value
            CEr current = GetOrCreateServiceValue(cacheParam, typeof(CEr)) as CEr;
            // A raw 12 becomes 12,000 Varh. The result is written to the CEr that
            // GetOrCreateServiceValue returns for the given cacheParam.
            current.Varh = (m_protoValue as TwoWordsModBusValue).UIntValue * 1000UL;
        }
        #endregion //DeviceValue Overrides

        #endregion //PUBLIC PART
    }
}
