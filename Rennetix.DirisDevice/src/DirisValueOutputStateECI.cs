using System;
using System.Linq;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// ECI variant: its settings block is 8 registers long, and it needs an unlock write before
    /// outputs can be written.
    /// </summary>
    public class DirisValueOutputStateECI : DirisValueOutputState
    {
        /// <summary>
        /// Each output setting data length (General Settings)
        /// </summary>
        private const ushort OUTPUT_SETTINGS_DATA_LEN = 8;

        /// <summary>
        /// Reset register address
        /// </summary>
        private const ushort UNLOCK_REGISTER_ADDRESS = 58112;
                
        /// <summary>
        /// Class Constructor.
        /// Implement ECI specifics: Address per Output, Save Register Address/Value
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueOutputStateECI(XElement xml_node_param)
            : base(xml_node_param)
        {

            //Check of additional configuration parameters
            XAttribute att = xml_node_param.Attribute(XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING);
            if (att != null)
            {
                // Unlike the base constructor, this accepts any comma list without a pattern
                // check, and a non-numeric entry throws here.
                outputAddressPerOutputSettings = att.Value.Split(',').Select(s => Int32.Parse(s)).ToArray();
            }
            else
            {
                m_Log.Error(String.Format("Error in parameter {0} for service Threshold Alarm", XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING));
            }
        }

        /// <summary>
        /// This method allow to unlock the register to allow user can write in modbus
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult UnlockSettings(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult CmdResult = null;
            var modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            var serviceModBusCfg = service as ProtocolModBus.ServiceModBusCfg;
            // Two registers are written starting at UNLOCK_REGISTER_ADDRESS, and the result
            // decides whether WriteServiceForced goes on to write the outputs.
            CmdResult = modBusProtocol.Write(s_dev_name, serviceModBusCfg, UNLOCK_REGISTER_ADDRESS, new ushort[] { 0x1AA9, 0x00 });

            return CmdResult;
        }

        protected override ushort[] ReadOutputConfiguration()
        {
            ushort[] outputConfiguration;
            // Reads OUTPUT_SETTINGS_DATA_LEN registers from m_R2Area, so every offset in
            // outputAddressPerOutputSettings must be below 8.
            outputConfiguration = m_ProtocolModBus.ReadOperation(m_R2Area, OUTPUT_SETTINGS_DATA_LEN);
            return outputConfiguration;
        }
        public override void RetrieveSettings(COutputState outputStates, ushort[] outputConfiguration, int indexOutputAlarm)
        {
            if (outputConfiguration != null)
            {
                // The offset names the register holding the output's initial state, and the
                // register just before it flags commandability, where zero means commandable. An
                // offset of 0 would read index -1.
                outputStates.InitialState = Convert.ToBoolean(outputConfiguration[outputAddressPerOutputSettings[indexOutputAlarm]]);
                outputStates.IsCommandable = outputConfiguration[outputAddressPerOutputSettings[indexOutputAlarm] - 1] == 0;
            }
        }
    }
}
