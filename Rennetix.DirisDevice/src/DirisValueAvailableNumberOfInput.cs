/*
 * Exposes a total input count read from the InputCount attribute of the config node, which is
 * parsed once in the constructor. ReadServiceForced copies that stored count into the
 * CTotalValueCount service value on each call and wraps it in an OK result.
 */
using System;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reports the input count taken from the config. No device read happens, so the result is
    /// always OK.
    /// </summary>
    public class DirisValueAvailableNumberOfInput: DeviceValue
    {
        public const string XML_ATTR_TOTALVALUECOUNT = "InputCount";
        /// <summary>
        /// Only the constructor sets this. An out-of-range text such as "70000" fails
        /// ushort.TryParse and leaves 0.
        /// </summary>
        private ushort m_TotalValueCount;

        public DirisValueAvailableNumberOfInput(XElement xml_node_param):base()
        {
            // ReadServiceForced casts m_serviceValue back to CTotalValueCount, so this type must
            // stay.
            m_serviceValue = new CTotalValueCount();
            m_protoValue = new ModBusValueList();
            if (xml_node_param != null)
            {
                XAttribute attr;
                attr = xml_node_param.Attribute(XML_ATTR_TOTALVALUECOUNT);
                if (attr != null)
                {
                    // A missing or unparsable count reports 0.
                    ushort.TryParse(attr.Value, out m_TotalValueCount);
                }
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            (m_serviceValue as CTotalValueCount).TotalInputCount = m_TotalValueCount;
            return new Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
        }

        /// <summary>
        /// Does nothing. The count reaches the service value only through ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {

        }
    }
}
