/*
 * Abstract base for reading and writing relay output states. ReadServiceForced checks a count
 * register, then reads the configured block, in which register 0 is the output count and register
 * 1 the active bitfield. It next fetches a configuration block through ReadOutputConfiguration and
 * fills each output's InitialState and IsCommandable through RetrieveSettings; the alarm flag is
 * InitialState XOR CurrentState. WriteServiceForced runs UnlockSettings, then writes each reset
 * output to m_R2Area plus that output's offset, then calls SaveRegister. m_ProtocolModBus is
 * assigned only in ReadServiceForced, just before ReadOutputConfiguration is called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Text.RegularExpressions;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using log4net;
using System.Xml.Serialization;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueOutputState : DeviceValue
    {
        protected ILog m_Log = LogManager.GetLogger(typeof(DirisValueOutputState));

        public const string XML_ATTR_ADDRESSR2AREA = "AddressSettingArea";
        public const string XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING = "AlarmsAddressesPerOutputSetting";

        /// <summary>
        /// Base address of the settings area, parsed from XML; it stays 0 when the attribute is
        /// missing or cannot be parsed.
        /// </summary>
        protected UInt16 m_R2Area;

        /// <summary>
        /// Register whose nonzero value marks the output module as present.
        /// </summary>
        private const UInt16 OUTPUT_COUNT = 51970;

        private const UInt16 SIZE_OUTPUT_COUNT = 1;

        /// <summary>
        /// Assigned in ReadServiceForced; ReadOutputConfiguration implementations read through it,
        /// so it must be set first.
        /// </summary>
        protected ProtocolModBus.ProtocolModBus m_ProtocolModBus = null;

        /// <summary>
        /// Returns the settings block that RetrieveSettings indexes; a null return is reported as
        /// error -4.
        /// </summary>
        protected abstract UInt16[] ReadOutputConfiguration();
        /// <summary>
        /// Fills InitialState and IsCommandable of the output at indexOutputAlarm from the settings
        /// block.
        /// </summary>
        public abstract void RetrieveSettings(COutputState outputStates, UInt16[] outputConfiguration, int indexOutputAlarm);

        /// <summary>
        /// Address register to reset the alarms
        /// </summary>
        public UInt16 SaveRegisterAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Value register to reset the alarms
        /// </summary>
        public UInt16 SaveRegisterValue
        {
            get;
            set;
        }

        /// <summary>
        /// Per-output offsets, used both to index the settings block and, added to m_R2Area, as
        /// write addresses. The default has one entry, so only output index 0 has an offset unless
        /// XML supplies more.
        /// </summary>
        public int[] outputAddressPerOutputSettings = new int[1];

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public DirisValueOutputState()
            : base()
        {
            m_serviceValue = new COutputStates();
            m_protoValue = new TwoWordsModBusValue();
            SaveRegisterAddress = 0xE200;
            SaveRegisterValue = 0x00A1;
        }

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueOutputState(System.Xml.Linq.XElement xml_node_param)
        {
            m_serviceValue = new COutputStates();
            m_protoValue = new TwoWordsModBusValue();

            if (xml_node_param != null)
            {
                // The address text is parsed by DirisValueCommonUtilityFunctions.TryParseAddress.
                XAttribute att = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (att != null)
                {
                    // On failure m_R2Area stays 0 and an error is logged.
                    if (!DirisValueCommonUtilityFunctions.TryParseAddress(att.Value, out m_R2Area))
                    {
                        m_Log.Error(String.Format("Error in parameter {0} for service Threshold Alarm", XML_ATTR_ADDRESSR2AREA));
                    }
                }
                else
                {
                    m_Log.Error(String.Format("Error in parameter {0} for service Threshold Alarm", XML_ATTR_ADDRESSR2AREA));
                }

                att = xml_node_param.Attribute(XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING);
                if (att != null)
                {
                    // The pattern is unanchored and needs six comma-separated numbers somewhere in
                    // the text. A shorter list such as "3,5" keeps the default array and logs
                    // nothing.
                    if (Regex.IsMatch(att.Value, @"(\d+,){5}\d+", RegexOptions.IgnorePatternWhitespace))
                    {
                        // For example, "3,5,7,9,11,13" becomes [3, 5, 7, 9, 11, 13].
                        outputAddressPerOutputSettings = att.Value.Split(',').Select(s => Int32.Parse(s)).ToArray();
                    }
                }
                else
                {
                    m_Log.Error(String.Format("Error in parameter {0} for service Threshold Alarm", XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING));
                }
            }

            SaveRegisterAddress = 0xE200;
            SaveRegisterValue = 0x00A1;
        }

        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            UInt16[] readValues = null;
            bool returnBoolean = false;

            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;

            // Reads one register; true only if exactly one value comes back and it is above zero.
            readValues = modBusProtocol.ReadOperation(OUTPUT_COUNT, SIZE_OUTPUT_COUNT);
            if (readValues != null && readValues.Length == 1)
            {
                if (readValues[0] > 0) returnBoolean = true;
            }
            return returnBoolean;
        }

        /// <summary>
        /// Left empty because ReadServiceForced builds the states directly.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult CmdResult = null;

            if (this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                m_ProtocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
                var serviceConfig = Cfg as ServiceModBusCfg;
                // Reads the block described by the service configuration's start address and
                // length.
                UInt16[] readValues = m_ProtocolModBus.ReadOperation(serviceConfig.StartAddress, serviceConfig.Len);
                if (readValues == null)
                    return new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data for slave {0}", m_ProtocolModBus.SlaveAddress));

                // Register 0 holds the output count and register 1 the active bitfield, so the
                // configured read must be at least 2 registers long.
                UInt16 iterOutputs = readValues[0];
                (m_serviceValue as COutputStates).States = new List<IOutputState>();


                UInt16 outputsActive = readValues[1]; // Bitfield signaling active outputs

                // The settings block is read after the live state, once m_ProtocolModBus has been
                // assigned.
                UInt16[] outputConfiguration = ReadOutputConfiguration();

                if (outputConfiguration != null)
                {
                    // Loops over the count from register 0. For example, a count of 2 with
                    // bitfield 0b10 gives CurrentState false for output 0 and true for output 1.
                    for (int iterState = 0; iterState < iterOutputs; ++iterState)
                    {
                        COutputState outputState = new COutputState();

                        //Retrieve the status of the output.
                        outputState.CurrentState = Convert.ToBoolean(outputsActive & 0x0001);
                        RetrieveSettings(outputState, outputConfiguration, iterState);
                        // For example, InitialState true with CurrentState false sets
                        // IsAlarmActive.
                        outputState.IsAlarmActive = outputState.InitialState ^ outputState.CurrentState;
                        (m_serviceValue as COutputStates).States.Add(outputState);

                        // Shifts the bitfield so the next output's bit sits in bit 0.
                        outputsActive >>= 1;
                    }

                    // The timestamp is set only when both reads have succeeded.
                    ServiceValue.LastUpdateDate = DateTime.Now;

                    CmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data for slave {0}", m_ProtocolModBus.SlaveAddress));
                }

            }
            else CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));

            return CmdResult;
        }


        /// <summary>
        /// Writes SaveRegisterValue as a single register at SaveRegisterAddress; a subclass
        /// constructor may change either property.
        /// </summary>
        public virtual ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult CmdResult = null;
            var modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            var serviceModBusCfg = service as ProtocolModBus.ServiceModBusCfg;
            CmdResult = modBusProtocol.Write(s_dev_name, serviceModBusCfg, SaveRegisterAddress, new UInt16[] { SaveRegisterValue });

            return CmdResult;
        }

        /// <summary>
        /// The default unlock does nothing and returns success, so the write sequence goes on.
        /// </summary>
        public virtual ICmdResult UnlockSettings(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            return new CmdResultOK(s_dev_name, service.ServiceName);
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            UInt16 indexToArray = 0;

            ICmdResult returnCmd = null;
            var modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            var serviceModBusCfg = service as ProtocolModBus.ServiceModBusCfg;
            var outputStates = value as COutputStates;

            //Unlock
            returnCmd = this.UnlockSettings(s_dev_name, service, value, protocol);
            // Stops at the first failure and returns that result, which may be null.
            if (returnCmd == null || !returnCmd.Success) return returnCmd;

            //Write
            UInt16[] writeValue = new UInt16[1];
            foreach (COutputState outState in outputStates.States)
            {
                // indexToArray advances for every output, not only reset ones, so list position n
                // always uses offset n. For example, m_R2Area 0x1000 with offset 7 gives address
                // 0x1007.
                UInt16 address = (UInt16)(this.m_R2Area + outputAddressPerOutputSettings[indexToArray++]);
                // Only outputs marked IsReset are written.
                if (outState.IsReset)
                {
                    // CurrentState is written as 1 for true and 0 for false.
                    writeValue[0] = Convert.ToUInt16(outState.CurrentState);
                    returnCmd = modBusProtocol.Write(s_dev_name, serviceModBusCfg, address, writeValue);
                    if (returnCmd == null || !returnCmd.Success) return returnCmd;
                }
            }

            //Save
            returnCmd = SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);
            // The save step runs only after every write has succeeded.
            if (returnCmd == null || !returnCmd.Success) return returnCmd;

            // Returns the states that were passed in as the result.
            returnCmd = new CmdResultOK(s_dev_name, service.ServiceName, outputStates);
            return returnCmd;
        }
    }
}
