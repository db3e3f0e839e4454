/*
 * IO configuration for EE100 built on the B30 logic, with fixed answers where the base would
 * depend on the device. It reports four option slots, all IN/OUT modules, and maps every output to
 * module 0. Input modes are always offered as DISABLED, INPUT_STATUS and SET_DATE. The current
 * mode is added only when it is a control or pulse-count input.
 */
using System.Collections.Generic;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Schema;
using Rennetix.Driver;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValueLogicalIOConfigurationEE100 : DirisValueLogicalIOConfigurationB30
    {
        /// <summary>
        /// Prefix for string ids, for example "LogicalIOMode_SET_DATE".
        /// </summary>
        string ModeStr = "LogicalIOMode_";
        public DirisValueLogicalIOConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        /// <summary>
        /// Returns 0 for any output number.
        /// </summary>
        protected override int GetOutputOptionModuleNumber(int outputNumber)
        {
            return 0;
        }
        protected override IList<EnumValue> GetInputModeAccordingToInputNumber(int inputNumber, LogicalIOMode mode)
        {
            CfgLogicalInput IOinputCfg = new CfgLogicalInput();
            IOinputCfg.AvailableLogicalIOMode = new List<EnumValue>();
            IOinputCfg.AvailableLogicalIOMode.Add(new EnumValue { Value = (int)LogicalIOMode.DISABLED, EnumStringId = ModeStr + LogicalIOMode.DISABLED.ToString() });
            IOinputCfg.AvailableLogicalIOMode.Add(new EnumValue { Value = (int)LogicalIOMode.INPUT_STATUS, EnumStringId = ModeStr + LogicalIOMode.INPUT_STATUS.ToString() });
            IOinputCfg.AvailableLogicalIOMode.Add(new EnumValue { Value = (int)LogicalIOMode.SET_DATE, EnumStringId = ModeStr + LogicalIOMode.SET_DATE.ToString() });
            // With mode PULSE_COUNT_IN the list has four entries, the last one PULSE_COUNT_IN.
            // With mode INPUT_STATUS it keeps three entries, so a mode already listed is never
            // duplicated.
            if (mode == LogicalIOMode.CONTROL_IN || mode == LogicalIOMode.CONTROL_IN_INVERTED || mode == LogicalIOMode.PULSE_COUNT_IN)
            {
                IOinputCfg.AvailableLogicalIOMode.Add(new EnumValue { Value = (int)mode, EnumStringId = ModeStr + mode.ToString() });
            }
            return IOinputCfg.AvailableLogicalIOMode;
        }
        /// <summary>
        /// Returns a fixed array of four INOUT_MODULE slots without querying the device.
        /// </summary>
        protected override OptionModuleType[] ReadOptionModule(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            OptionModuleType[] optionModuleType = new OptionModuleType[4];
            optionModuleType[0] = OptionModuleType.INOUT_MODULE;
            optionModuleType[1] = OptionModuleType.INOUT_MODULE;
            optionModuleType[2] = OptionModuleType.INOUT_MODULE;
            optionModuleType[3] = OptionModuleType.INOUT_MODULE;
            return optionModuleType;
        }
    }
}
