/*
 * Reads the state of source 2 of an ATySP switch and derives a finer real-time state from several
 * registers. ReadServiceForced reads the source state at m_Address, then single words at fixed
 * addresses and at the application type address taken from the XML attribute
 * ApplicationTypeAddress, and passes them to GetSource2RealTimeSate. Both the plain
 * SwitchSourceState and the real-time state are stored in the CSwitchSource2State held in
 * m_serviceValue.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueSource2StateATySP : DirisValueATySPConfiguration
    {
        protected const String XML_ATTR_ADDRESS = "ApplicationTypeAddress";
        /// <summary>
        /// Register address of the application type word; it stays 0 when the attribute is missing,
        /// and TryParse also leaves 0 when the text is not a valid ushort, so the read then targets
        /// register 0.
        /// </summary>
        protected ushort m_Address_Applicaion_Type;

        public DirisValueSource2StateATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchSource2State();
            // retrieve ApplicationType Address

            if (xml_node_param != null)
            {
                {
                    XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                    if (xml_attr != null)
                    {
                        if (ushort.TryParse(xml_attr.Value, out m_Address_Applicaion_Type) == false)
                        {
                        }
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing; both states are refreshed only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
           
        }

        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult res;

            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSwitchSource2State source2Value = m_serviceValue as CSwitchSource2State;
            
            ushort[] dataArray = protocol.ReadOperation(this.m_Address, this.m_Length);
            ushort source2state = dataArray != null ? dataArray[0] : (ushort)0;
            bool source2stateRead = dataArray != null;

            dataArray = protocol.ReadOperation((ushort)0x5004, (ushort)1);
            // When this read fails, qhlc is 0, so a source state of 0 or 1 resolves to ABSENT
            // unless the CLOSING_1_SEC case applies.
            ushort qhlc = dataArray != null ? dataArray[0] : (ushort)0;

            dataArray = protocol.ReadOperation((ushort)0x5008, (ushort)1);
            ushort test3pTr = dataArray != null ? dataArray[0] : (ushort)0; 

            dataArray = protocol.ReadOperation((ushort)0x5322, (ushort)1);
            ushort test3pQr = dataArray != null ? dataArray[0] : (ushort)0; 

            dataArray = protocol.ReadOperation(this.m_Address_Applicaion_Type, (ushort)1);
            ushort applicationType = dataArray != null ? dataArray[0] : (ushort)0; 

            // The source state read and the last read, the application type, decide between success and a read error;
            // other failures are silently replaced by 0.
            if (source2stateRead && dataArray != null)
            {
                source2Value.Source2State = GetSource2states(source2state);
                // The argument order differs from the read order: qhlc becomes genRelayState,
                // test3pTr becomes testInProgress and test3pQr becomes ST2state.
                source2Value.RealTimeState = GetSource2RealTimeSate(source2state, qhlc, test3pTr, applicationType, test3pQr);
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {//read error
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Enums.CmdResultKo.ErrorReadProtocol, string.Format("Unable to read the data"));
            }
            return res;
        }

        /// <summary>
        /// Branches are tried in order and the first match wins. For source states 0 or 1,
        /// genRelayState 1 with ST2state 0 gives PRESENT, application type 1 with ST2state 1 gives
        /// CLOSING_1_SEC, and otherwise genRelayState 0 gives ABSENT. For source state 2,
        /// testInProgress 4 gives TEST_NEUTRAL, 1 gives TESTING and anything else gives INHIBITED.
        /// For example, state 0 with genRelayState 0, ST2state 1 and type 1 gives CLOSING_1_SEC,
        /// not ABSENT, because that test comes first; state 0 with genRelayState 1 and ST2state 2
        /// falls through to PRESENT.
        /// </summary>
        private SwitchSourceRealTimeState GetSource2RealTimeSate(ushort sourceState, ushort genRelayState, ushort testInProgress, ushort applicationType, ushort ST2state)
        {
            SwitchSourceRealTimeState state = SwitchSourceRealTimeState.PRESENT;

            if ((sourceState == 0 || sourceState == 1) && genRelayState == 1 && ST2state == 0)
                state = SwitchSourceRealTimeState.PRESENT;
            else if (applicationType == 1 && (sourceState == 0 || sourceState == 1) && ST2state == 1)
                state = SwitchSourceRealTimeState.CLOSING_1_SEC;
            else if ((sourceState == 0 || sourceState == 1) && genRelayState == 0)
                state = SwitchSourceRealTimeState.ABSENT;
            else if (sourceState == 2 && testInProgress == 4)
                state = SwitchSourceRealTimeState.TEST_NEUTRAL;
            else if (sourceState == 2 && testInProgress == 1)
                state = SwitchSourceRealTimeState.TESTING;
            else if (sourceState == 2)
                state = SwitchSourceRealTimeState.INHIBITED;
            else
                state = SwitchSourceRealTimeState.PRESENT;

            return state;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to PRESENT, ABSENT and INHIBITED; any other word stays PRESENT.
        /// </summary>
        protected SwitchSourceState GetSource2states(ushort currentSource2State)
        {
            SwitchSourceState source2State = SwitchSourceState.PRESENT;

            switch (currentSource2State)
            {
                case 0:
                    source2State = SwitchSourceState.PRESENT;
                    break;
                case 1:
                    source2State = SwitchSourceState.ABSENT;
                    break;
                case 2:
                    source2State = SwitchSourceState.INHIBITED;
                    break;
            }

            return source2State;
        }
    }
}
