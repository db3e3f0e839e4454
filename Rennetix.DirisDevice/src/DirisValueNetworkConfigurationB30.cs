/*
 * Reads and writes a B30 meter's network configuration as one block of nine registers starting at
 * m_Address. Both methods share one layout: network type, nominal voltage over two words, nominal
 * frequency, phase rotation, transformer presence, transformer primary over two words, and
 * transformer secondary in one word. Reading needs no unlock. Writing unlocks, writes the whole
 * block in one call and then saves.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        protected const string XML_ATTR_NWKADV_ADDRESS = "AddressNWKAdv";
        protected const string XML_ATTR_NWKADV_LENGTH = "LengthNWKAdv";

        protected ushort m_NwkAdv_Address;
        protected ushort m_NwkAdv_Lenght;

        public DirisValueNetworkConfigurationB30(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkB30();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult = null;
            ushort[] regs;
            ProtocolModBus.ProtocolModBus protocolModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkB30 nwk = this.m_serviceValue as CSectionContentNetworkB30;

            // No unlock here. m_Length must be at least nine, or indexing regs throws.
            regs = protocolModBus.ReadOperation(this.m_Address, this.m_Length);
            if (regs != null)
            {
                nwk.B30NetworkType = (NetworkB30Type)(byte)regs[0];
                    nwk.NominalVoltage = (int)new TwoWordsModBusValue(regs[1], regs[2]).DoubleValue;


                    nwk.B30NominalFrequency = (NominalB30Frequency)(byte)regs[3];
                nwk.PhaseRotationNWK = (PhaseRotation)(byte)regs[4];
                nwk.VoltageTransformer = (VTPresent)(byte)regs[5];
                    // Two words are turned into a number and truncated to int; the secondary below
                    // comes from a single word.
                    nwk.VoltageTransformerPrimary = (int)new TwoWordsModBusValue(regs[6], regs[7]).DoubleValue;


                    nwk.VoltageTransformerSecondary = (int)regs[8];

                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.RES_ERROR_RECEIVED_UNEXPECTED_PDU , string.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] regs;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBusCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentNetworkB30 nwk = value as CSectionContentNetworkB30;

            // Unlock device
            if (nwk != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                // When unlock fails, its own result is returned without a new error result.
                if (cmdResult != null && cmdResult.Success)
                {
                    // The order must match the indices ReadServiceForced decodes, or values land
                    // in the wrong registers.
                    ushort[] args = new ushort[9];
                    args[0] = (ushort)nwk.B30NetworkType;
                    // Splits the int into the two words for registers 1 and 2; the primary is
                    // split the same way for 6 and 7.
                    ushort[] words = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(nwk.NominalVoltage);
                    args[1] = words[0];
                    args[2] = words[1];
                    args[3] = (ushort)nwk.B30NominalFrequency;
                    args[4] = (ushort)nwk.PhaseRotationNWK;
                    args[5] = (ushort)nwk.VoltageTransformer;
                    words = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(nwk.VoltageTransformerPrimary);
                    args[6] = words[0];
                    args[7] = words[1];
                    args[8] = (ushort)nwk.VoltageTransformerSecondary;

                    // Written at m_Address, the same address the read uses, not at the service
                    // start address.
                    cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address, args);

                    // Lock device
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // On success the save's result is returned, not a CmdResultOK carrying the
                        // value.
                        cmdResult = SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);
                    }
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
            }
            return cmdResult;
        }
    }
}
