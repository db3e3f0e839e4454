/*
 * Reads the state of source 2 of an ATyS device from the first ModBus register at m_Address. It
 * stores two decoded forms of that one value in a CSwitchSource2State: a switch state and a
 * real-time state.
 */
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class to get/return S2 MODBus value of a ATyS device
    /// </summary>
    public class DirisValueSource2StateATySpM : DirisValueSource2StateATySP
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueSource2StateATySpM(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchSource2State();
        }


        /// <summary>
        /// Update ModBus values with service values
        /// </summary>
        /// <param name="cacheParam"></param>
        /// <returns></returns>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Read service
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;

            var modBus = Protocol as ProtocolModBus.ProtocolModBus;

            var cSect = m_serviceValue as CSwitchSource2State;

            ushort[] regVal = modBus.ReadOperation(m_Address, m_Length, null);

            // A null read gives 0 here, but val is used only inside the success branch.
            ushort val = (regVal != null) ? regVal[0] : (ushort)0;

            if (regVal != null)
            {

                // Both properties come from the same register. Code 0 gives connected and
                // connected, 1 gives switchTiming and connected, and 2 gives disconnected and
                // twopositionopenpriority.
                cSect.Source2State = GetSource2states(val);
                cSect.RealTimeState = this.GetSource2RealTimeSate(val);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // A failed read reports -4, and the section keeps its earlier values.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Only code 2 maps to twopositionopenpriority. Every other code, including those above 2,
        /// reads as connected.
        /// </summary>
        private SwitchSourceRealTimeState GetSource2RealTimeSate(ushort sourceState)
        {
            SwitchSourceRealTimeState switchNeutral = SwitchSourceRealTimeState.connected;
            if (sourceState == 0 || sourceState == 1)
                switchNeutral = SwitchSourceRealTimeState.connected;
            else if (sourceState == 2)
                switchNeutral = SwitchSourceRealTimeState.twopositionopenpriority;
            else
                switchNeutral = SwitchSourceRealTimeState.connected;

            return switchNeutral;
        }
        
        /// <summary>
        /// Codes 0, 1 and 2 map to connected, switchTiming and disconnected. Any other code keeps
        /// the initial connected.
        /// </summary>
        protected SwitchSourceState GetSource2states(ushort currentSource2State)
        {
            SwitchSourceState switchNeutral = SwitchSourceState.connected;
            switch (currentSource2State)
            {
                case 0:
                    switchNeutral = SwitchSourceState.connected;
                    break;
                case 1:
                    switchNeutral = SwitchSourceState.switchTiming;
                    break;
                case 2:
                    switchNeutral = SwitchSourceState.disconnected;
                    break;
            }
            return switchNeutral;
        }
    }
}
