/*
 * Sends a command word to a B30 meter and reads back its network settings. Read and write follow
 * the same chain: unlock, write a command word to the service start address (1 when reading, 2
 * when writing), save, then read the block at m_Address. The block is decoded into network type,
 * nominal voltage, nominal frequency and phase rotation on a CSectionContentNetworkB30. Each step
 * runs only when the previous one returned a successful result. A failure yields an error result
 * instead of the decoded values.
 */
using System.Xml.Linq;
using System.Threading;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkComputedB30 : DirisValueDirisMeterB30Configuration
    {
        public DirisValueNetworkComputedB30(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkB30();
        }

        /// <summary>
        /// Left empty because both read and write decode the registers into the service value
        /// themselves.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult = null;
            ushort[] regs;
            ProtocolModBus.ProtocolModBus protocolModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkB30 nwk = this.m_serviceValue as CSectionContentNetworkB30;
            ServiceModBusCfg service = this.Cfg as ServiceModBusCfg;
          
            // Unlock device
            cmdResult = UnlockRegister(s_dev_name, this.Cfg, nwk, this.Protocol);

            
            if (cmdResult != null && cmdResult.Success)
            {
                // Command word 1; the write method sends 2 to the same register.
                ushort[] value = new ushort[] { 1 };
                cmdResult = protocolModBus.Write(s_dev_name, service, service.StartAddress, value);

                // When this command write fails, no error result is built here, and the write's
                // own result is returned as is.
                if (cmdResult != null && cmdResult.Success)
                {
                    cmdResult = SaveRegister(s_dev_name, this.Cfg, nwk, this.Protocol);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        // Blocks the calling thread for one second between the save and the read,
                        // so every read of this service takes at least that long.
                        System.Threading.Thread.Sleep(1000);

                        regs = protocolModBus.ReadOperation(this.m_Address, this.m_Length);
                        // When the read returns null, an error result replaces the successful
                        // save result.
                        if (regs != null)
                        {
                            // The byte cast keeps the low 8 bits before the enum cast, so a
                            // register of 0x0104 gives 4. The block must hold at least five
                            // registers.
                            nwk.B30NetworkType = (NetworkB30Type)(byte)regs[0];

                                // Two registers are combined into one value, which the int cast
                                // then truncates toward zero.
                                nwk.NominalVoltage = (int)new TwoWordsModBusValue(regs[1], regs[2]).DoubleValue;


                                nwk.B30NominalFrequency = (NominalB30Frequency)(byte)regs[3];
                            nwk.PhaseRotationNWK = (PhaseRotation)(byte)regs[4];
                            cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                        }
                        else
                        {
                            cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.RES_ERROR_RECEIVED_UNEXPECTED_PDU, string.Format("Unable to read the data"));
                        }
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.RES_ERROR_RECEIVED_UNEXPECTED_PDU , string.Format("Unable to read the data"));
                    }
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.RES_ERROR_RECEIVED_UNEXPECTED_PDU, string.Format("Unable to read the data"));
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

            if (nwk != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    // Command word 2, sent to the same start address as the read's 1; unlike the
                    // read, there is no wait before reading back.
                    ushort[] value2 = new ushort[] { 2 };
                    cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, serviceModBusCfg.StartAddress, value2);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);

                        if (cmdResult != null && cmdResult.Success)
                        {
                            regs = protocolModBus.ReadOperation(this.m_Address, this.m_Length);
                            if (regs != null)
                            {
                                // The read-back overwrites the fields of the caller's object, so
                                // it ends up holding what the device reports, not what was passed
                                // in.
                                nwk.B30NetworkType = (NetworkB30Type)(byte)regs[0];
                                    nwk.NominalVoltage = (int)new TwoWordsModBusValue(regs[1], regs[2]).DoubleValue;


                                    nwk.B30NominalFrequency = (NominalB30Frequency)(byte)regs[3];
                                nwk.PhaseRotationNWK = (PhaseRotation)(byte)regs[4];

                                // The caller's object becomes this instance's service value.
                                this.ServiceValue = nwk;

                                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                            }
                            else
                            {
                                // Errors on the write path use RES_ERROR_SND_RCV_CMD, while the
                                // read path uses RES_ERROR_RECEIVED_UNEXPECTED_PDU.
                                cmdResult = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
                            }
                        }
                        else
                        {
                            cmdResult = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
                        }
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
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
