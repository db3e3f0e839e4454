/*
 * Reads the state of source 1 of an ATySP switch over ModBus. The first word read at m_Address is
 * mapped to a SwitchSourceState and stored in the CSwitchSource1State held in m_serviceValue, and
 * a read that returns null gives a read error result instead.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueSource1StateATySP : DirisValueATySPConfiguration
    {
        public DirisValueSource1StateATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchSource1State();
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
            CSwitchSource1State source1Value = m_serviceValue as CSwitchSource1State;

            ushort[] dataArray = protocol.ReadOperation(this.m_Address, this.m_Length);

            if (dataArray != null)
            {
                // Only the first word is used, even when m_Length is larger.
                source1Value.Source1State = GetSource1states(dataArray[0]);
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {//read error
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Enums.CmdResultKo.ErrorReadProtocol, string.Format("Unable to read the data"));
            }
            return res;
        }

        /// <summary>
        /// Maps 0 to PRESENT, 1 to ABSENT and 2 to INHIBITED; any other word, for example 5, leaves
        /// UNKNOWN, whereas the source 2 mapping falls back to PRESENT.
        /// </summary>
        private SwitchSourceState GetSource1states(ushort currentSource1State)
        {
            SwitchSourceState source1State = SwitchSourceState.UNKNOWN;

            switch (currentSource1State)
            {
                case 0:
                    source1State = SwitchSourceState.PRESENT;
                    break;
                case 1:
                    source1State = SwitchSourceState.ABSENT;
                    break;
                case 2:
                    source1State = SwitchSourceState.INHIBITED;
                    break;
            }

            return source1State;
        }
    }
}
