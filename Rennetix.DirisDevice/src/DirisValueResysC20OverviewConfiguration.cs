/*
 * Reads the overview section of a C20 system: the control-board serial number and version, the
 * system status and the sensing-board versions. Each comes from a base-class helper that reads its
 * own register range. Any exception during these reads is logged and turned into a -4 result.
 * UpdateServiceValue is empty because the forced read fills the section value directly.
 */
using log4net;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueResysC20OverviewConfiguration : DirisValueResysOverviewConfiguration
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueResysC20OverviewConfiguration));

        public DirisValueResysC20OverviewConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// The reads run in this order. One that throws aborts the rest, so fields set before it
        /// keep their new values while the result still reports -4.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            Rennetix.Services.CSectionContentOverview serviceValue = m_serviceValue as Rennetix.Services.CSectionContentOverview;

            try
            {
                serviceValue.ControlBoardSerialNumber = GetControlBoardSerialNumber(protocolModBus);
                serviceValue.ControlBoardVersion = GetControlBoardVersion(protocolModBus);
                serviceValue.SystemStatus = GetSystemStatus(protocolModBus);
                serviceValue.SensingBoardVersion = GetSensingBoardVersion(protocolModBus);

                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("An error occured : {0}", ex.Message);
                // The message names holding registers whichever read failed; the exception text
                // goes only to the log.
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Error ReadHoldingRegisters for slave"));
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
    }
}
