using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Network configuration of a Countis meter
    /// </summary>
    public class DirisValueNetworkConfigurationCountis : DirisValueCountisConfiguration
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueNetworkConfigurationCountis(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Instanciate empty value and service
            m_protoValue = new ModBusValueList();

            // Instanciate service part
            m_serviceValue = new CSectionContentNetworkCountis();
        }
        #endregion // CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Read the network configuration
        /// Read forced even if the protocol is not connected
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdRes;
            ushort[] tmp_proto;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkCountis csecNetwork = m_serviceValue as CSectionContentNetworkCountis;

            // Reading the network configuration
            tmp_proto = protocolModBus.ReadOperation(m_Address, m_Length);

            // A null read means the device did not answer; the service value then keeps whatever
            // it held before.
            if (tmp_proto != null)
            {
                // Register order is fixed by the device map: word 0 network type, word 1 CT
                // secondary code, word 2 CT primary value. The read length must be at least 3
                // words.
                csecNetwork.DeviceNetwork = (NetworkType)tmp_proto[0];
                csecNetwork.CTSecondary = (CTSecondary)tmp_proto[1];
                csecNetwork.CTPrimary = tmp_proto[2];
                cmdRes = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdRes = new CmdResult(s_dev_name, Cfg.ServiceName, (int)AekResults.R_ERROR_MISC, string.Format("Unable to read the data"));
            }

            return cmdRes;
        }

        /// <summary>
        /// Nothing to update
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        #endregion // METHODS
    }
}
