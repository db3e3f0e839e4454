/*
 * Reads and writes the slave BACnet settings as one Modbus block of m_Length words starting at
 * m_Address. Word 0 is activation, words 1–2 the main instance id and word 3 the virtual network
 * id. A read decodes into the cached section object in place. A write unlocks the registers,
 * writes the block and saves, and replaces the cached section only after the block write succeeds.
 * UpdateServiceValue is overridden with an empty body.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSlaveBacnetConfiguration : DirisValueDirisMeterB30Configuration
    {
        #region Constructor
        public DirisValueSlaveBacnetConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSlaveBacnet();
        }
        #endregion Constructor

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #region IValue Members

        #region IValue Read/write

        /// <summary>
        /// Decodes into the cached section in place, so the returned ServiceValue is that same
        /// object with new fields. regs must hold at least 4 words. A null read returns code -4 and
        /// leaves the cache as it was.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentSlaveBacnet sectioncontent = m_serviceValue as CSectionContentSlaveBacnet;
            ushort[] regs = proto.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                sectioncontent.Activation = this.GetEnableOrDisbaleValue(regs[0]);
                // Words 1 and 2 are joined by TwoWordsModBusValue and read as an int.
                TwoWordsModBusValue value = new TwoWordsModBusValue(regs[1], regs[2]);
                sectioncontent.MainInstanceId = value.IntValue;
                sectioncontent.VirtualNetworkId = regs[3];
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        /// <summary>
        /// Register value 1 maps to Disable, and any other value, 0 included, maps to Enable.
        /// </summary>
        private DHCP GetEnableOrDisbaleValue(ushort value)
        {
            if (value != 1)
                return DHCP.Enable;
            return DHCP.Disable;
        }

        /// <summary>
        /// A wrong section type, a failed unlock or a failed block write each returns code -2 with
        /// no further device writes. The buffer is m_Length words, only the first four are set, and
        /// any remaining words go out as 0.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentSlaveBacnet sectioncontent = value as CSectionContentSlaveBacnet;
            if (sectioncontent != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    ushort[] writeValuesRegs = new ushort[m_Length];

                    writeValuesRegs[0] = this.GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.Activation);
                    // The instance id is split into the two words that the read side joins again
                    // from words 1 and 2.
                    ushort[] dataRegs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(sectioncontent.MainInstanceId);
                    writeValuesRegs[1] = dataRegs[0];
                    writeValuesRegs[2] = dataRegs[1];
                    writeValuesRegs[3] =(ushort) sectioncontent.VirtualNetworkId;
                    cmdResult = proto.Write(s_dev_name, serviceModbusCfg, m_Address, writeValuesRegs);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // A failed save is reported as -2. The cached value is replaced only
                        // after the block write succeeded.
                        cmdResult = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                        m_serviceValue = sectioncontent;
                        if (cmdResult != null && cmdResult.Success)
                            cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        else
                            cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
            }
            return cmdResult;
        }

        /// <summary>
        /// Inverse of GetEnableOrDisbaleValue: Enable becomes 0 and Disable becomes 1, so register
        /// values 0 and 1 survive a read followed by a write. Any other DHCP value yields 0.
        /// </summary>
        private ushort GetSuitableEnableOrDisbaleValueforEnum(DHCP dhcp)
        {
            ushort value = 0;
            switch (dhcp)
            {
                case DHCP.Enable:
                    value = 0;
                    break;
                case DHCP.Disable:
                    value = 1;
                    break;
            }
            return value;
        }


        #endregion IValue Read/write

        #endregion
    }
}
