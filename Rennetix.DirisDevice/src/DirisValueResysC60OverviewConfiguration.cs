/*
 * Reads the overview section of a C60 system: the same fields as the C20 variant plus an
 * arc-detection count read from its own register range. That range comes from two extra XML
 * attributes, parsed after the base constructor has read the common ones. Any exception during the
 * reads is logged and returned as a -4 result.
 */
using log4net;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueResysC60OverviewConfiguration : DirisValueResysOverviewConfiguration
    {
        /// <summary>
        /// Attribute names for the arc-detection register address and word count.
        /// </summary>
        protected const string XML_ATTR_ARCDETECTED_ADDRESS = "AddressArc";
        protected const string XML_ATTR_ARCDETECTED_LENGTH = "LengthArc";

        protected ushort m_ArcDetectedAddress;
        protected ushort m_ArcDetectedLength;

        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueResysC20OverviewConfiguration));

        /// <summary>
        /// A missing attribute leaves its field at 0. TryParse also sets 0 when the text is not a
        /// valid ushort, such as "-1" or "70000".
        /// </summary>
        public DirisValueResysC60OverviewConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ARCDETECTED_ADDRESS);

                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ArcDetectedAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_ARCDETECTED_LENGTH);

                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ArcDetectedLength))
                    {
                    }
                }
                else
                {
                }

            }
            else
            {
            }
        }

        #region DeviceValue
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// The arc count is read first. If any read throws, the remaining fields are not updated
        /// and the earlier ones keep their new values.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            Rennetix.Services.CSectionContentOverview serviceValue = m_serviceValue as Rennetix.Services.CSectionContentOverview;

            try
            {
                serviceValue.ArcDetectedCount = GetArcDetectedCount(protocolModBus);
                serviceValue.ControlBoardSerialNumber = GetControlBoardSerialNumber(protocolModBus);
                serviceValue.ControlBoardVersion = GetControlBoardVersion(protocolModBus);
                serviceValue.SystemStatus = GetSystemStatus(protocolModBus);
                serviceValue.SensingBoardVersion = GetSensingBoardVersion(protocolModBus);

                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("An error occured : {0}", ex.Message);
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Error ReadHoldingRegisters for slave"));
            }

            return result;
        }


        /// <summary>
        /// Returns the first word of the arc range as the count. A null response gives 0, so a
        /// failed read looks the same as zero detected arcs.
        /// </summary>
        private int GetArcDetectedCount(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] res;
            int result = 0;

            res = protocolModBus.ReadOperation(m_ArcDetectedAddress, m_ArcDetectedLength);

            if (res != null)
            {
                // Only word 0 is used; any extra words from a longer range are ignored.
                result = (int)res[0];
            }
            return result;
        }


        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service, Rennetix.Services.CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] data;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;


            return result;
        }
        #endregion
    }
}
