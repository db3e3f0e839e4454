/*
 * Builds output states from one register frame. Register 0 holds the output count, 1 the available
 * bitfield, 2 the current states, 3 the initial states and 5 the commandable bits. The
 * availability check reads the same frame and needs at least one of the first count outputs
 * flagged available; ReadServiceForced runs the protocol read only when that check passes. Outputs
 * that are not available are dropped, so a list position may not match its bit number.
 */
using System;
using System.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputStatesB30 : DeviceValue
    {
        /// <summary>
        /// Initialization of log feature
        /// </summary>
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueOutputStatesB30));

        /// <summary>
        /// One mask per bit position. Take(count) keeps the first count masks, so counts above 16
        /// act as 16.
        /// </summary>
        private ushort[] OUTPUTS_ACTIVE_VALUES = new ushort[16]
        {
            1,2,4,8,16,32,64,128,256,512,1024,2048,4096,8192,16384,32768
        };

        public DirisValueOutputStatesB30()
            : base()
        {
            m_serviceValue = new COutputStates();
            m_protoValue = new ModBusValue();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ushort availableOutputs = 0;
            ushort countOutputs = 0;
            ushort stateValues = 0;
            ushort initialValues = 0;
            ushort commandableValues = 0;
            ModBusValue protoValue = m_protoValue as ModBusValue;
            // Although only a nonempty frame is checked, indexing reaches register 5, so the frame
            // needs at least six registers.
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
            {
                countOutputs = protoValue.ValueAsRegisters[0];
                availableOutputs = protoValue.ValueAsRegisters[1];
                stateValues = protoValue.ValueAsRegisters[2];
                initialValues = protoValue.ValueAsRegisters[3];
                commandableValues = protoValue.ValueAsRegisters[5];
               
                if (m_serviceValue is COutputStates)
                {
                    (m_serviceValue as COutputStates).States = OUTPUTS_ACTIVE_VALUES.Take(countOutputs).Select((bitVal) =>
                    {
                        IOutputState outputState = null;
                        // An output that is not available yields null, which OfType then removes.
                        if ((availableOutputs & bitVal) == bitVal)
                        {
                            COutputState out_state = new COutputState();
                            out_state.InitialState = Convert.ToBoolean(initialValues & bitVal);
                            out_state.CurrentState = Convert.ToBoolean(stateValues & bitVal);
                            // For example, an initial bit that is set with a state bit that is
                            // clear marks the alarm as active.
                            out_state.IsAlarmActive = (Convert.ToBoolean(initialValues & bitVal) ^ Convert.ToBoolean(stateValues & bitVal));
                            out_state.IsCommandable = Convert.ToBoolean(commandableValues & bitVal);
                            outputState = out_state;
                        }
                        return outputState;
                    }).OfType<IOutputState>().ToList();
                }
                else
                {
                    m_log.Error(String.Format("Device is not in good configuration."));
                }
            }
            else
            {
                m_log.Error(String.Format("Device is not in good configuration."));
            }
        }

        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] outputConfiguration = null;
            int countOutputs = 0;
            int availableOutputs = 0;
            bool output_OK = false;

            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            var serviceConfig = Cfg as ServiceModBusFrameCfg;

            if (null != serviceConfig && null != modBusProtocol)
            {
                outputConfiguration = modBusProtocol.ReadOperation(serviceConfig.StartAddress, serviceConfig.Len);

                // A short or null read leaves the count at 0, which makes the check false.
                if ((null != outputConfiguration) && (outputConfiguration.Length >= serviceConfig.Len))
                {
                    countOutputs = outputConfiguration[0];
                    availableOutputs = outputConfiguration[1];
                }

                // For example, count 3 with available 0b100 gives true, while count 2 with the
                // same bits gives false.
                output_OK = OUTPUTS_ACTIVE_VALUES.Take(countOutputs).Any(val => (availableOutputs & val) == val);
            }
            return output_OK;
        }

        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult CmdResult = null;

            if (this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // The read is delegated to the protocol only after the availability check passes.
                CmdResult = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }
            else CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));

            return CmdResult;
        }
    }
}
