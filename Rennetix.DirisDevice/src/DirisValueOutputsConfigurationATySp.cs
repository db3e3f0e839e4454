/*
 * Reads and writes the output configuration of a device over Modbus: one internal output plus
 * eight external ones, each carrying a function code and a pulse or static type. ReadServiceForced
 * first reads the option slot registers, then the output block, and decodes each register pair
 * through GetOutputFunction and GetOutputType into CfgOutput entries on the section content held
 * in m_serviceValue. WriteServiceForced goes the other way: it encodes the list through
 * GetOutputFunctionValue and GetOutputTypeValue into one 18-register array, unlocks first when
 * configured to, and saves after a successful write. For function codes 0x0 to 0x1F and type
 * values 0 and 1, decoding and then encoding gives back the same registers. UpdateServiceValue
 * does nothing, so the service value changes only through a read.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.DirisDevice.Helpers;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Maps one internal relay output and eight optional external outputs. optionAddress is where
    /// the four option slot identifiers are read; a slot holding outputModuleID marks an output
    /// module.
    /// </summary>
    public class DirisValueOutputsConfigurationATySp : DirisValueATySPConfiguration
    {
        /// <summary>
        /// Slot index z / 2 runs from 0 to 3 for z = 0..7, so the four registers read from here
        /// cover every index ReadServiceForced uses.
        /// </summary>
        const ushort optionAddress = 0x5402;
        const ushort optionLength = 4;
        /// <summary>
        /// Value that marks an option slot as holding an output module. Each slot provides two
        /// external outputs, so z / 2 selects the slot.
        /// </summary>
        const ushort outputModuleID = 32;
        const ushort totalInternalOutputs = 1;

        public DirisValueOutputsConfigurationATySp(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Both fields are replaced after the base constructor. ReadServiceForced casts
            // m_serviceValue to CSectionContentOutputsATyS, so it must keep that type.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentOutputsATyS();
        }

        /// <summary>
        /// Left empty because ReadServiceForced fills the output list directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the option slots first, then the output block. The output block holds the internal
        /// function and type at offsets 0 and 1, the external functions at offsets 2 to 9, and the
        /// external types at offsets 10 to 17, so m_Length must be at least 18.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;

            // Protocol must be a ProtocolModBus. Any other type makes m null, and the first
            // ReadOperation call then throws.
            ProtocolModBus.ProtocolModBus m = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentOutputsATyS regView = m_serviceValue as CSectionContentOutputsATyS;

            //Read the optional module configuration
            var readOptionValues = m.ReadOperation(
                 optionAddress,
                 optionLength, null);

            // The output list is cleared only after the option read succeeds. If the second read
            // fails, the list is left empty and an error is returned.
            if (null != readOptionValues)
            {
                //deleting all outputs in regView
                regView.Outputs.Clear();

                // m_Address and m_Length come from the base configuration. The indexing below goes
                // up to values[17].
                ushort[] values = m.ReadOperation(
                    m_Address,
                    m_Length, null);

                if (null != values)
                {
                    // The internal output is always reported as available, whatever the option
                    // slots hold.
                    CfgOutput output = new CfgOutput();
                    output.IsExternal = false;
                    output.IsAvailable = true;

                    // Internal function is at offset 0 and its type at offset 1.
                    output.OutputFunction = GetOutputFunction(values[0]);
                    output.OutputState = GetOutputType(values[1]);
                    // The internal output and the first external output both get IndexNumber 1.
                    // They are told apart by IsExternal.
                    output.IndexNumber = 1;
                    regView.Outputs.Add(output);
                    
                    for (int z = 0; z < 8; z++)
                    {
                        output = new CfgOutput();
                        output.IsExternal = true;
                        output.IsAvailable = false;

                        // Example: readOptionValues[1] == 32 makes external outputs 3 and 4 (z = 2
                        // and 3) available. Outputs are still added, with their registers, even
                        // when their slot is empty.
                        output.IsAvailable = (readOptionValues[z/2] == outputModuleID);
                        // Example: z = 3 reads its function from values[5] and its type from
                        // values[13], and its availability from slot readOptionValues[1].
                        output.OutputFunction = GetOutputFunction(values[z+2]);
                        output.OutputState = GetOutputType(values[z + 10]);
                        // External outputs are numbered 1 to 8, in the order they are added after
                        // the internal entry.
                        output.IndexNumber = z + 1;
                        regView.Outputs.Add(output);
                    }
                        
                    // The success result carries ServiceValue, which the caller uses to see the
                    // rebuilt output list.
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    // The output read failed after the list was cleared. The message matches the
                    // option-read failure below, so the two cases share one error code and text.
                    result = new CmdResult(s_dev_name, Cfg.ServiceName,
                        DeviceErr.ERR_DEV_UNABLE_TO_EXECUTE,
                        string.Format("Unable to read the data for slave {0}", m.SlaveAddress));
                }
            }
            else
            {
                // The option read failed, so the previous output list is kept unchanged.
                result = new CmdResult(s_dev_name, Cfg.ServiceName,
                        DeviceErr.ERR_DEV_UNABLE_TO_EXECUTE,
                        string.Format("Unable to read the data for slave {0}", m.SlaveAddress));
            }

            return result;
        }

        /// <summary>
        /// Only 1 means pulse; every other value, unknown ones included, reads as static.
        /// </summary>
        private OutputType GetOutputType(ushort regval)
        {
            return (regval == 1) ? OutputType.PULSE : OutputType.STATIC;
        }

        /// <summary>
        /// Codes 0x0 to 0x1F map one-to-one with GetOutputFunctionValue. Unknown codes read as
        /// ALWAYS_OFF.
        /// </summary>
        private SwitchOutputFunction GetOutputFunction(ushort regVal)
        {
            // A code and its mapped value in GetOutputFunctionValue must be changed together, or a
            // read followed by a write will change the device registers.
            switch (regVal)
            {
                case 0x0:
                    return SwitchOutputFunction.ALWAYS_OFF;
                case 0x1:
                    return SwitchOutputFunction.TEST_1;
                case 0x2:
                    return SwitchOutputFunction.TEST_2;
                case 0x3:
                    return SwitchOutputFunction.BREAK;
                case 0x4:
                    return SwitchOutputFunction.MOBILE;
                case 0x5:
                    return SwitchOutputFunction.RETC;
                case 0x6:
                    return SwitchOutputFunction.FAULT;
                case 0x7:
                    return SwitchOutputFunction.TEST_ON_LOAD;
                case 0x8:
                    return SwitchOutputFunction.RETF;
                case 0x9:
                    return SwitchOutputFunction.NO_VOLTAGE;
                case 0xA:
                    return SwitchOutputFunction.VOLTAGE_VIOLATION;
                case 0xB:
                    return SwitchOutputFunction.INVERSE_POWER_FACTOR_VIOLATION;
                case 0xC:
                    return SwitchOutputFunction.INVERSE_PHASES;
                case 0xD:
                    return SwitchOutputFunction.INVERSE_PHASE_A;
                case 0xE:
                    return SwitchOutputFunction.INVERSE_PHASE_B;
                case 0xF:
                    return SwitchOutputFunction.INVERSE_PHASE_C;
                case 0x10:
                    return SwitchOutputFunction.FREQ_VIOLATION;
                case 0x11:
                    return SwitchOutputFunction.PHASES_MISSING;
                case 0x12:
                    return SwitchOutputFunction.PHASE_A_MISSING;
                case 0x13:
                    return SwitchOutputFunction.PHASE_B_MISSING;
                case 0x14:
                    return SwitchOutputFunction.PHASE_C_MISSING;
                case 0x15:
                    return SwitchOutputFunction.INVERSE_CURRENTS;
                case 0x16:
                    return SwitchOutputFunction.INVERSE_CURRENT_A;
                case 0x17:
                    return SwitchOutputFunction.INVERSE_CURRENT_B;
                case 0x18:
                    return SwitchOutputFunction.INVERSE_CURRENT_C;
                case 0x19:
                    return SwitchOutputFunction.OVERLOAD;
                case 0x1A:
                    return SwitchOutputFunction.N_OVERLOAD;
                case 0x1B:
                    return SwitchOutputFunction.DIRECT_IMPROPRE;
                case 0x1C:
                    return SwitchOutputFunction.INVERSE_IMPROPRE;
                case 0x1D:
                    return SwitchOutputFunction.THDU_VIOLATION;
                case 0x1E:
                    return SwitchOutputFunction.THDI_VIOLATION;
                case 0x1F:
                    return SwitchOutputFunction.N_EARTH;
                // Example: a raw 0x25 reads as ALWAYS_OFF, and writing that entry back stores 0x0,
                // not 0x25.
                default:
                    return SwitchOutputFunction.ALWAYS_OFF;
            }
        }

        /// <summary>
        /// Writes all 18 output registers in one block, laid out like the read. obj.Outputs must
        /// hold at least nine entries, internal first, or indexing throws
        /// ArgumentOutOfRangeException. Outputs on unavailable modules are still written.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            // Layout: data[0] and data[1] hold the internal output, data[2..9] the external
            // functions, and data[10..17] the external types.
            ushort[] data = new ushort[18];
            ProtocolModBus.ProtocolModBus m = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg cfgSMB = service as ServiceModBusCfg;
            // A value of any other type gives null here and leads to ERR_INVALID_PARAM below.
            CSectionContentOutputsATyS obj = value as CSectionContentOutputsATyS;

            if (null != obj)
            {
                // When no unlock is needed, result stays null until the write sets it.
                if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_YES)
                {
                    result = UnlockRegister(s_dev_name, cfgSMB, obj, protocol);
                }

                // If m_IsUnlockRequired is neither REQUIRED_YES nor REQUIRED_NO, nothing is
                // written and result stays null, which ends in ERR_INVALID_PARAM.
                if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_NO
                    || (null != result && result.Success))
                {
                    // Outputs[0] is taken as the internal output, matching the order
                    // ReadServiceForced builds.
                    data[0] = GetOutputFunctionValue(obj.Outputs[0].OutputFunction);
                    data[1] = GetOutputTypeValue(obj.Outputs[0].OutputState);

                    for (int z = 0; z < 8; z++)
                    {
                         // Example: z = 7 writes Outputs[8] to data[9] for its function and to
                         // data[17] for its type.
                         data[z + 2] = GetOutputFunctionValue(obj.Outputs[z+1].OutputFunction);
                         data[z + 10] = GetOutputTypeValue(obj.Outputs[z + 1].OutputState);
                    }
                        
                    // The block always has 18 registers and starts at m_Address. m_Length is not
                    // used in the write.
                    result = m.Write(s_dev_name, cfgSMB, m_Address, data);
                }
                // Only a successful write reaches SaveRegister. Any failure is returned as
                // ERR_INVALID_PARAM.
                if (null != result && result.Success)
                {
                    result = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    result = new CmdResult(s_dev_name,
                        service.ServiceName, Error.ERR_INVALID_PARAM);
                }
            }
            else
            {
                // Returned when value is not a CSectionContentOutputsATyS.
                result = new CmdResult(s_dev_name,
                    service.ServiceName, Error.ERR_INVALID_PARAM);
            }

            return result;
        }

        /// <summary>
        /// Inverse of GetOutputFunction for codes 0x0 to 0x1F. Any enum value not listed here
        /// encodes as 0x0, the same code as ALWAYS_OFF.
        /// </summary>
        private ushort GetOutputFunctionValue(SwitchOutputFunction outputFunction)
        {
            switch (outputFunction)
            {
                case SwitchOutputFunction.ALWAYS_OFF:
                    return 0x0;
                case SwitchOutputFunction.TEST_1:
                    return 0x1;
                case SwitchOutputFunction.TEST_2:
                    return 0x2;
                case SwitchOutputFunction.BREAK:
                    return 0x3;
                case SwitchOutputFunction.MOBILE:
                    return 0x4;
                case SwitchOutputFunction.RETC:
                    return 0x5;
                case SwitchOutputFunction.FAULT:
                    return 0x6;
                case SwitchOutputFunction.TEST_ON_LOAD:
                    return 0x7;
                case SwitchOutputFunction.RETF:
                    return 0x8;
                case SwitchOutputFunction.NO_VOLTAGE:
                    return 0x9;
                case SwitchOutputFunction.VOLTAGE_VIOLATION:
                    return 0xA;
                case SwitchOutputFunction.INVERSE_POWER_FACTOR_VIOLATION:
                    return 0xB;
                case SwitchOutputFunction.INVERSE_PHASES:
                    return 0xC;
                case SwitchOutputFunction.INVERSE_PHASE_A:
                    return 0xD;
                case SwitchOutputFunction.INVERSE_PHASE_B:
                    return 0xE;
                case SwitchOutputFunction.INVERSE_PHASE_C:
                    return 0xF;
                case SwitchOutputFunction.FREQ_VIOLATION:
                    return 0x10;
                case SwitchOutputFunction.PHASES_MISSING:
                    return 0x11;
                case SwitchOutputFunction.PHASE_A_MISSING:
                    return 0x12;
                case SwitchOutputFunction.PHASE_B_MISSING:
                    return 0x13;
                case SwitchOutputFunction.PHASE_C_MISSING:
                    return 0x14;
                case SwitchOutputFunction.INVERSE_CURRENTS:
                    return 0x15;
                case SwitchOutputFunction.INVERSE_CURRENT_A:
                    return 0x16;
                case SwitchOutputFunction.INVERSE_CURRENT_B:
                    return 0x17;
                case SwitchOutputFunction.INVERSE_CURRENT_C:
                    return 0x18;
                case SwitchOutputFunction.OVERLOAD:
                    return 0x19;
                case SwitchOutputFunction.N_OVERLOAD:
                    return 0x1A;
                case SwitchOutputFunction.DIRECT_IMPROPRE:
                    return 0x1B;
                case SwitchOutputFunction.INVERSE_IMPROPRE:
                    return 0x1C;
                case SwitchOutputFunction.THDU_VIOLATION:
                    return 0x1D;
                case SwitchOutputFunction.THDI_VIOLATION:
                    return 0x1E;
                case SwitchOutputFunction.N_EARTH:
                    return 0x1F;
                default:
                    return 0x0;
            }
        }

        private ushort GetOutputTypeValue(OutputType outputType)
        {
            // Inverse of GetOutputType for raw values 0 and 1. Any other raw value read earlier is
            // written back as 0.
            return (outputType == OutputType.PULSE) ? (ushort)1 : (ushort)0;
        }

    }
}
