/*
 * Reads the fault summary of an ATySP switch over ModBus. The first word at m_Address is mapped to
 * a SwitchFaultSummary and stored in the CSwitchFaultSummary held in m_serviceValue, and a null
 * read gives a read error result and keeps the previous value.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueSwitchFaultSummaryATySP : DirisValueATySPConfiguration
    {
        public DirisValueSwitchFaultSummaryATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchFaultSummary();
        }

        /// <summary>
        /// Does nothing; the value is refreshed only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSwitchFaultSummary summaryValue = m_serviceValue as CSwitchFaultSummary;

            ushort[] dataArray = protocol.ReadOperation(this.m_Address, this.m_Length);

            if (dataArray != null)
            {
                // Only the first word is used, even when m_Length is larger.
                summaryValue.FaultSummary = GetFaultSummary(dataArray[0]);
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {//read error
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Enums.CmdResultKo.ErrorReadProtocol, string.Format("Unable to read the data"));
            }
            return res;
        }

        /// <summary>
        /// Maps 0 to NO_DEFECT, 1 to DETECTED_DEFECT and 2 to INTERNAL_FAULT; any other word, for
        /// example 3, also reads as NO_DEFECT.
        /// </summary>
        private SwitchFaultSummary GetFaultSummary(ushort currentFaultSummary)
        {
            SwitchFaultSummary state = SwitchFaultSummary.NO_DEFECT;

            switch (currentFaultSummary)
            {
                case 0:
                    state = SwitchFaultSummary.NO_DEFECT;
                    break;
                case 1:
                    state = SwitchFaultSummary.DETECTED_DEFECT;
                    break;
                case 2:
                    state = SwitchFaultSummary.INTERNAL_FAULT;
                    break;
            }

            return state;
        }
    }
}
