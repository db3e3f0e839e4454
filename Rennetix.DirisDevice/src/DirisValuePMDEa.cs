using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves a PMD value from Diris
    /// and traduces it into a CEa.
    /// </summary>
    public class DirisValuePMDEa : DirisValuePMDMetrology
    {
        #region PUBLIC PART

        public DirisValuePMDEa() : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEa());
        }

        public DirisValuePMDEa(System.Xml.Linq.XElement xml_node_param)
        : base(xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            SetServiceValue(new CEa());
        }
        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Get PMD Current Day EA, transform it into CEa and store it as service Value
            CEa current = GetOrCreateServiceValue(cacheParam, typeof(CEa)) as CEa;
            // For example, a raw value of 12 gives 12000 Wh.
            current.Wh = (m_protoValue as TwoWordsModBusValue).UIntValue * 1000UL; // Kwh
        }
        #endregion //DeviceValue Overrides

        #endregion //PUBLIC PART
    }
}
