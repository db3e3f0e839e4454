/*
 * Sends commands to an ATySP switch over ModBus. WriteServiceForced turns the CurrentCommandAlarm
 * of a CSwitchCommand into a command code, unlocks the register first when configured to, writes
 * the code as one word at m_Address_Write and then calls SaveRegister. ReadServiceForced reads
 * nothing from the device and just returns the command value currently held.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueSwitchCommand : DirisValueATySPConfiguration
    {
        public DirisValueSwitchCommand(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchCommand();
        }

        /// <summary>
        /// No register is read, so this always succeeds and carries ServiceValue as it currently
        /// stands.
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult res = null;

            CSwitchCommand switchCommVal = m_serviceValue as CSwitchCommand;

            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            return res;
        }

        /// <summary>
        /// Does nothing; this service holds no value read from the device.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            
        }

        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ushort[] dataArray = new ushort[1];
            ProtocolModBus.ProtocolModBus protModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBus = service as ProtocolModBus.ServiceModBusCfg;

            CSwitchCommand command = value as CSwitchCommand;

            if (command != null)
            {
                // An m_IsUnlockRequired of 1 unlocks first, and 0 goes straight to the write; any
                // other value leaves res null, so nothing is written and a write error is
                // returned.
                if (m_IsUnlockRequired == 1)
                {
                    res = UnlockRegister(s_dev_name, service, value, protocol);
                }
                if (m_IsUnlockRequired == 0 || (res != null && res.Success))
                {
                    dataArray[0] = GetValueFromCurrentCommand(command.CurrentCommandAlarm);
                    // The command goes to m_Address_Write rather than m_Address.
                    res = protModBus.Write(s_dev_name, service as ProtocolModBus.ServiceModBusCfg, this.m_Address_Write, dataArray);
                }
                // A failed unlock also ends up here, and its result is replaced by a plain write
                // error.
                if (res != null && res.Success)
                {
                    res = SaveRegister(s_dev_name, serviceModBus, value, protocol);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, (int)Enums.CmdResultKo.ErrorWriteProtocol);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, (int)Enums.CmdResultKo.ErrorWriteProtocol);
            }

            return res;
        }

        /// <summary>
        /// Maps each command to its code, for example CommandReset to 0x4 and CommandStopTest to
        /// 0x12, and the codes jump from 0x8 to 0x10. Any command not listed keeps 1, the same code
        /// as CommandConnect0.
        /// </summary>
        private ushort GetValueFromCurrentCommand(SwitchCommandAlarm setSwitchCommand)
        {
            ushort command = 1;

            switch (setSwitchCommand)
            {
                case SwitchCommandAlarm.CommandConnect0:
                    command = 0x1;
                    break;
                case SwitchCommandAlarm.CommandConnect1:
                    command = 0x2;
                    break;
                case SwitchCommandAlarm.CommandConnect2:
                    command = 0x3;
                    break;
                case SwitchCommandAlarm.CommandReset:
                    command = 0x4;
                    break;
                case SwitchCommandAlarm.CommandClearAlarm:
                    command = 0x5;
                    break;
                case SwitchCommandAlarm.CommandManualMode:
                    command = 0x6;
                    break;
                case SwitchCommandAlarm.CommandAutoMode:
                    command = 0x7;
                    break;
                case SwitchCommandAlarm.CommandSetNextReadyPosition:
                    command = 0x8;
                    break;
                case SwitchCommandAlarm.CommandRestartDelayTimersAndInitiateTest:
                    command = 0x10;
                    break;
                case SwitchCommandAlarm.CommandInitiateTestWithFailSafeBypass:
                    command = 0x11;
                    break;
                case SwitchCommandAlarm.CommandStopTest:
                    command = 0x12;
                    break;
                case SwitchCommandAlarm.CommandBlockingAlarmReset:
                    command = 0x13;
                    break;
                case SwitchCommandAlarm.CommandTELECOMMAND:
                    command = 0x14;
                    break;
            }

            return command;
        }
    }
}
