/*
 * Narrows the inherited unballasting alarm configuration. Only the output-for-report choices
 * change, and the constructor passes the XML node to the base unchanged.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueUnballastingAlarmsConfigurationNewA40 : DirisValueUnballastingAlarmsConfigurationB30
    {
        #region constructors

        public DirisValueUnballastingAlarmsConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            
        }     

        #endregion

        /// <summary>
        /// Ignores both parameters and returns a fixed list of NotAvailable plus two outputs. Each
        /// id is m_OutputEnumToStringIdPrefix followed by the enum name.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            List<EnumValue> listValues = new List<EnumValue>();

            listValues.Add(new EnumValue { Value = (int)Outputs.NotAvailable, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.NotAvailable.ToString() });
            listValues.Add(new EnumValue { Value = (int)Outputs.Output1, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output1.ToString() });
            listValues.Add(new EnumValue { Value = (int)Outputs.Output2, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output2.ToString() });

            return listValues;
        }
        
    }
}
