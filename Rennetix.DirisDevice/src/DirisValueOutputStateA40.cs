/*
 * Output-state variant with its own availability check, read layout and save register. It is
 * available when the second of two registers at 0x036C is nonzero. In its read block, register 1
 * holds the configured output count and register 3 the active bitfield. A 64-register settings
 * block starting at m_R2Area supplies each output's initial state and commandable flag. Writes go
 * through the base sequence with the base no-op unlock.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputStateA40 : DirisValueOutputState
    {
        /// <summary>
        /// Each output setting data length (General Settings)
        /// </summary>
        private const UInt16 OUTPUT_SETTINGS_DATA_LEN = 64;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueOutputStateA40(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            // Replaces the base save address and value set in the base constructor.
            SaveRegisterAddress = 0x0600;
            SaveRegisterValue = 0x0000;
        }

        public override void RetrieveSettings(COutputState outputState, UInt16[] outputConfiguration, int indexOutputAlarm)
        {
            if (outputConfiguration != null)
            {
                // Reads the register at this output's offset; for example, offset 10 reads
                // outputConfiguration[10], and any nonzero value means true.
                outputState.InitialState = Convert.ToBoolean(outputConfiguration[outputAddressPerOutputSettings[indexOutputAlarm]]);
                // The output is commandable when the register seven places before its offset is
                // zero; offset 10 checks index 3. Offsets must lie between 7 and 63 to stay inside
                // the 64-register block.
                outputState.IsCommandable = outputConfiguration[outputAddressPerOutputSettings[indexOutputAlarm] - 7] == 0;
            }
        }
        /// <summary>
        /// Left empty because ReadServiceForced builds the states directly.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult CmdResult = null;

            if (this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                m_ProtocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
                var serviceConfig = Cfg as ServiceModBusCfg;
                UInt16[] readValues = m_ProtocolModBus.ReadOperation(serviceConfig.StartAddress, serviceConfig.Len);
                
                // Indexing reaches register 3, so the configured read must return at least four
                // registers.
                if (readValues != null)
                {
                    // Register 1 holds the number of configured outputs, which sets the loop
                    // count.
                    UInt16 outputsConfigured = readValues[1];
                    (m_serviceValue as COutputStates).States = new List<IOutputState>();
                    ushort outputsActive = readValues[3]; // Bitfield signaling active outputs

                    //Read configuration
                    UInt16[] outputConfiguration = ReadOutputConfiguration();

                    if (outputConfiguration != null)
                    {
                        // Each iteration needs a matching entry in outputAddressPerOutputSettings.
                        for (int iterState = 0; iterState < outputsConfigured; ++iterState)
                        {
                            COutputState outputState = new COutputState();
                            outputState.CurrentState = Convert.ToBoolean(outputsActive & 0x0001);

                            //Retrieve settings for the current output
                            RetrieveSettings(outputState, outputConfiguration, iterState);

                            outputState.IsAlarmActive = outputState.InitialState ^ outputState.CurrentState; // XOR of initial state and current state --> Alarm active?
                            (m_serviceValue as COutputStates).States.Add(outputState);

                            // Shifts the bitfield so the next output's bit sits in bit 0.
                            outputsActive >>= 1;
                        }
                        ServiceValue.LastUpdateDate = DateTime.Now;
                        CmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                    }
                    else
                    {
                        CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data for slave {0}", m_ProtocolModBus.SlaveAddress));
                    }

                }
                else
                {
                    CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data for slave {0}", m_ProtocolModBus.SlaveAddress));
                }

            }
            else CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));

            return CmdResult;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            UInt16[] readValues = null;
            bool returnBoolean = false;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;

            // Reads two registers at 0x036C. Exactly two must come back, and only the second one
            // is tested.
            readValues = modBusProtocol.ReadOperation(0x036C, 0x02);
            if (readValues != null && readValues.Length == 2)
            {
                if (readValues[1] > 0) returnBoolean = true;
            }
            return returnBoolean;
        }

        protected override UInt16[] ReadOutputConfiguration()
        {
            ushort[] outputConfiguration;
            // Uses m_ProtocolModBus, which is only assigned in ReadServiceForced.
            outputConfiguration = m_ProtocolModBus.ReadOperation(m_R2Area, OUTPUT_SETTINGS_DATA_LEN);
            return outputConfiguration;
        }


    }
}
