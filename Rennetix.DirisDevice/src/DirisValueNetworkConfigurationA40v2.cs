/*
 * Reads and writes the network configuration of a meter over ModBus as a single block of seven
 * registers. The block holds network type, CT secondary, CT primary, whether a voltage transformer
 * is present, its primary as a two-word value, and its secondary. The read fills the held
 * CSectionContentNetworkA40v2 object in place, and the write builds the same seven words in the
 * same positions from a caller's value.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for handling the network configuration service
    /// </summary>
    public class DirisValueNetworkConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration
    {
        /// <summary>
        /// This constructor reads no extra XML attributes; the register address and length used
        /// below come from the base configuration.
        /// </summary>
        public DirisValueNetworkConfigurationA40v2(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA40v2();
        }

        /// <summary>
        /// Reads the network configuration from the device
        /// </summary>
        /// <returns>ICmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA40v2 servValue = m_serviceValue as CSectionContentNetworkA40v2;

            // The configured length must cover at least seven registers, since words 0 to 6 are
            // read below.
            ushort[] intValues = proto.ReadOperation(m_Address, m_Length);


            if (null != intValues)
            {
                servValue.DeviceNetwork = (NetworkType)intValues[0];
                servValue.CTSecondary = (CTSecondary)intValues[1];

                // This register block has no neutral CT words, so every read sets fixed defaults:
                // not present, with secondary VT5.
                servValue.NeutralCTPresent = VTPresent.Off;
                servValue.NeutralCTSecondary = CTSecondary.VT5;

                servValue.CTPrimary = intValues[2];

                servValue.VoltageTransformerPresent = (VTPresent)intValues[3];
                // Words 4 and 5 are combined into one two-word value, and its double result is
                // truncated to int.
                servValue.VoltageTransformerPrimary = (int)new TwoWordsModBusValue(intValues[4], intValues[5]).DoubleValue;

                servValue.VoltageTransformerSecondary = (VTSecondary)intValues[6];

                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // On a failed read, code -4 is returned and no field of the service value is
                // changed.
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        /// <summary>
        /// Updates service value for A40 v2 Diris meter
        /// </summary>
        /// <param name="cacheParam">cache param</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Method for writing value service
        /// Converts the CValue into register values
        /// And executes the write operation with the device
        /// </summary>
        /// <param name="s_dev_name">Device identifier</param>
        /// <param name="service">Service to write</param>
        /// <param name="value">Value of the service</param>
        /// <param name="protocol">Protocol to use</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            ushort[] intValues;

            CSectionContentNetworkA40v2 servValue = value as CSectionContentNetworkA40v2;
            if (null != servValue)
            {

                //Write network, CT and VT values
                intValues = new ushort[7];

                intValues[0] = (ushort)servValue.DeviceNetwork;
                intValues[1] = (ushort)servValue.CTSecondary;
                intValues[2] = (ushort)servValue.CTPrimary;

                intValues[3] = (ushort)servValue.VoltageTransformerPresent;
                // The primary is split into two words by the shared helper and placed at indices 4
                // and 5, the same positions the read combines; the neutral CT fields are not
                // written.
                ushort[] temp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(servValue.VoltageTransformerPrimary);
                intValues[4] = temp[0];
                intValues[5] = temp[1];
                intValues[6] = (ushort)servValue.VoltageTransformerSecondary;

                result = proto.Write(s_dev_name, s_cfg, m_Address, intValues);

            }
            else
            {
                // Code -2 is returned when the value is not a CSectionContentNetworkA40v2, and
                // nothing is written.
                result = new CmdResult(s_dev_name, s_cfg.ServiceName, -2);
            }

            return result;
        }
    }
}
