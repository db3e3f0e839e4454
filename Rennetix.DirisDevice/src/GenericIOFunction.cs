/*
 * Holds three Modbus-backed device values that read the device on demand. GenericIOFunction reads
 * a register block and publishes its first register as an input/output function code.
 * DirisDigiwareMaintenanceStatusFlags splits a register block into alarm, event and log flag
 * groups whose layout depends on a table version from the XML, then serialises them.
 * DirisValueUnitInputNameNM reads one input's block, at an offset set by a load number, and
 * publishes its pulse unit. Each ReadServiceForced returns CmdResultOK on success or a CmdResult
 * with the FAILED_TO_READ_CIRCUIT_BREAKER_LOAD code, and each UpdateServiceValue is empty, so
 * values change only through forced reads.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Modules;
using log4net;
using Ixvetia.Framework.Extension;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Publishes an input/output function as its numeric enum code in a CValueAG.
    /// </summary>
    public class GenericIOFunction : DeviceValue
    {
        ILog _logger = LogManager.GetLogger(typeof(GenericIOFunction));

        public GenericIOFunction()
        {
            m_protoValue = new ModBusValueList();
            ServiceValue = new CValueAG();
        }

        /// <summary>
        /// The XML node is ignored; the class is configured only through Cfg.
        /// </summary>
        public GenericIOFunction(XElement xmlParam) : this()
        {
        }

        /// <summary>
        /// These are null when Cfg or Protocol is not the Modbus type, and ReadServiceForced then
        /// throws on first use.
        /// </summary>
        protected ServiceModBusCfg ModBusCfg { get { return Cfg as ServiceModBusCfg; } }
        protected ProtocolModBus.ProtocolModBus ProtocolModBus { get { return Protocol as ProtocolModBus.ProtocolModBus; } }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            var rets = ProtocolModBus.ReadOperation(ModBusCfg.StartAddress, ModBusCfg.Len);
            // The read must return exactly Len registers; a short or missing reply is reported as
            // a read failure.
            if (rets != null && rets.Length == ModBusCfg.Len)
            {
                // Only register 0 is used. The enum is cast back to int, so the published string
                // is the numeric code; for example, register value 5 gives "5".
                ServiceValue.Value = ((int)GetIsomFunctions(rets[0])).ToString();
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.FAILED_TO_READ_CIRCUIT_BREAKER_LOAD, "Unable to read the data. Check the version of the device.");
            }
            return cmdResult;
        }

        protected override void UpdateServiceValue(object cacheParam = null) { }

        /// <summary>
        /// Converts a raw register to InputOutputFunction. If the conversion throws, the error is
        /// logged and GENERAL_PURPOSE is returned.
        /// </summary>
        InputOutputFunction GetIsomFunctions(ushort value)
        {
            InputOutputFunction function = InputOutputFunction.NOTUSED;
            try
            {
                function = (InputOutputFunction)value;
            }
            catch (Exception ex)
            {
                _logger.Error(@"Error! Input/Output function not found!", ex);
                function = InputOutputFunction.GENERAL_PURPOSE;
            }
            return function;
        }
    }
    
    /// <summary>
    /// The register layout of this block varies with the table version, so Len in Cfg must match
    /// the version set in the XML.
    /// </summary>
    public class DirisDigiwareMaintenanceStatusFlags : DeviceValue
    {
        MaintenanceStatusFlags _maintenanceStatusFlags;

        protected ServiceModBusCfg ModBusCfg { get { return Cfg as ServiceModBusCfg; } }
        protected ProtocolModBus.ProtocolModBus ProtocolModBus { get { return Protocol as ProtocolModBus.ProtocolModBus; } }
        private const string PARAM_VERSION = "Version";
        /// <summary>
        /// Stays 0 when the Version attribute is missing, and TryParse also leaves it 0 when the
        /// text does not parse; neither case matches a special layout.
        /// </summary>
        private ushort _tableVersion;
        const int TABLE_VERSION_PROTECTION_ALARM = 2;
        const int TABLE_VERSION_ISOM_CUSTOM_ALARM = 3;
        const int TABLE_VERSION_RCM_ALARM = 4;

        public DirisDigiwareMaintenanceStatusFlags()
        {
            m_protoValue = new ModBusValueList();
            _maintenanceStatusFlags = new MaintenanceStatusFlags();
            ServiceValue = new CValueAG();
        }

        public DirisDigiwareMaintenanceStatusFlags(XElement xmlParam) : this()
        {
            // A null node is allowed and leaves the default layout.
            var attributeVersion = xmlParam?.Attribute(PARAM_VERSION);
            if (attributeVersion != null)
            {
                ushort.TryParse(attributeVersion.Value, out _tableVersion);
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            // The block is turned into a list so the Pop extension can hand out the groups in the
            // order written below. That order, with the counts 10, 6, 6, 15, 6, 3, 6, 3 and 13
            // plus three Pop calls without a count, sets which registers each group gets.
            var rets = ProtocolModBus.ReadOperation(ModBusCfg.StartAddress, ModBusCfg.Len)?.ToList();
            if (rets != null && rets.Count == ModBusCfg.Len)
            {
                _maintenanceStatusFlags.AnalogAlarms = rets.Pop(10);
                // Version 2 gives the same six registers to ProtectionAlarms instead of
                // LogicalAlarms, so later groups keep their positions.
                if(_tableVersion == TABLE_VERSION_PROTECTION_ALARM)
                    _maintenanceStatusFlags.ProtectionAlarms = rets.Pop(6);
                else
                    _maintenanceStatusFlags.LogicalAlarms = rets.Pop(6);
                    
                _maintenanceStatusFlags.CombinationAlarms = rets.Pop(6);
                _maintenanceStatusFlags.SystemAlarms = rets.Pop(15);
                _maintenanceStatusFlags.InrushAlarms = rets.Pop(6);
                _maintenanceStatusFlags.QualityAlarms = rets.Pop(3);
                _maintenanceStatusFlags.InrushEvents = rets.Pop(6);
                _maintenanceStatusFlags.QualityEvents = rets.Pop(3);
                _maintenanceStatusFlags.AlarmLogs = rets.Pop();
                _maintenanceStatusFlags.QualityEventLogs = rets.Pop();
                _maintenanceStatusFlags.SystemLogs = rets.Pop();
                _maintenanceStatusFlags.OtherLogs = rets.Pop(13);
                // Version 3 adds two more groups of six registers each. Version 4 adds one group
                // of six instead, and the two cases never both apply.
                if(_tableVersion == TABLE_VERSION_ISOM_CUSTOM_ALARM)
                {
                    _maintenanceStatusFlags.IsomAlarms = rets.Pop(6);
                    _maintenanceStatusFlags.CustomAlarms = rets.Pop(6);
                }
                if(_tableVersion == TABLE_VERSION_RCM_ALARM)
                {
                    _maintenanceStatusFlags.RCMAlarms = rets.Pop(6);
                }
                // The whole flag set is published as one serialised string.
                ServiceValue.Value = _maintenanceStatusFlags.Serialize();
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.FAILED_TO_READ_CIRCUIT_BREAKER_LOAD, "Unable to read the data. Check the version of the device.");
            }
            return cmdResult;
        }

        protected override void UpdateServiceValue(object cacheParam = null) { }
    }

    /// <summary>
    /// Publishes the pulse unit of one input, picked by load number, as a string.
    /// </summary>
    public class DirisValueUnitInputNameNM : DeviceValueWithParam
    {
        protected const string XML_ATTR_VALUE_OFFSET = "ValueOffset";
        protected const string XML_ATTR_NUMBEROF_INPUTS = "NumberofInputs";
        protected const string XML_ATTR_OCCURANCE_INTPUTS = "InputOffset";

        protected const string XML_ATTR_NUMBER_OF_DEVICE_INPUTS = "NoOfDeviceInput";

        const string XML_ATTR_EXTENDED_UNIT_JBUS_VERSION = "ExtendedUnitJBusVersion";        

        /// <summary>
        /// These are 0 when their attribute is missing or does not parse; a 0 InputOffset makes
        /// every load number read the same block.
        /// </summary>
        protected ushort m_NoOfDeviceInput;
        protected ushort m_NumberofInputs;
        protected ushort m_InputOffset;
        ushort m_ExtendedUnitJBusVersion;
        ushort m_valueOffset;

        /// INITIALIZATIONS 
        public DirisValueUnitInputNameNM(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xatt_total;

                xatt_total = xml_node_param.Attribute(XML_ATTR_NUMBER_OF_DEVICE_INPUTS);
                if (xatt_total != null)
                {
                    ushort.TryParse(xatt_total.Value, out m_NoOfDeviceInput);
                }


                xatt_total = xml_node_param.Attribute(XML_ATTR_NUMBEROF_INPUTS);
                if (xatt_total != null)
                {
                    ushort.TryParse(xatt_total.Value, out m_NumberofInputs);
                }


                xatt_total = xml_node_param.Attribute(XML_ATTR_VALUE_OFFSET);
                if (xatt_total != null)
                {
                    ushort.TryParse(xatt_total.Value, out m_valueOffset);
                }

                xatt_total = xml_node_param.Attribute(XML_ATTR_OCCURANCE_INTPUTS);
                if (xatt_total != null)
                {
                    ushort.TryParse(xatt_total.Value, out m_InputOffset);
                }

                xatt_total = xml_node_param.Attribute(XML_ATTR_EXTENDED_UNIT_JBUS_VERSION);
                if (xatt_total != null)
                {
                    ushort.TryParse(xatt_total.Value, out m_ExtendedUnitJBusVersion);
                }
            }

            this.m_protoValue = new ModBusValueList();
            SetServiceValue(new CString());

        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object readParam)
        {
            ICmdResult cmdResult;
            bool isfailed = false;
            var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            var modbusCfg = Cfg as ServiceModBusCfg;
            ushort startaddress = modbusCfg.StartAddress;
            ushort len = modbusCfg.Len;

            // readParam must be a CLoadNumberParam; otherwise the as-cast gives null and reading
            // LoadNumber throws.
            var index = (readParam as CLoadNumberParam).LoadNumber;

            var serviceValue = GetOrCreateServiceValue(readParam, typeof(CString));

            OptionModuleType[] existingOptionModules;
            double jBUSVersion;

            existingOptionModules = ReadOptionModule(protocolModBus);
            // The device's JBUS version is passed to GetPulseUnit along with the configured
            // extended-unit version.
            jBUSVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            var effectiveInputsList = DirisValueCommonUtilityFunctions.GetInputNumberList(existingOptionModules, OptionModuleType.OpticalIOModule0, m_NoOfDeviceInput, 2);

            // Load numbers are 1-based. For example, StartAddress 1000, InputOffset 30 and load 3
            // give 1000 + 2 × 30 = 1060.
            startaddress = (ushort)(modbusCfg.StartAddress + (index - 1) * m_InputOffset);
            var rets = protocolModBus.ReadOperation(startaddress, len);
            if (rets != null)
            {
                // The unit code is at index 20 of the block, so the reply must hold at least 21
                // registers.
                serviceValue.Value = EnumConversion.GetPulseUnit(rets[20], jBUSVersion, m_ExtendedUnitJBusVersion).ToString();
            }
            else isfailed = true;

            if (!isfailed)
            {
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, serviceValue);
                // LastUpdateDate is set only after a successful read.
                serviceValue.LastUpdateDate = DateTime.Now;
            }
            else
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.FAILED_TO_READ_CIRCUIT_BREAKER_LOAD, @"Unable to read the data");
            return cmdResult;
        }

        /// <summary>
        /// Virtual, so a subclass can change how the connected option modules are found.
        /// </summary>
        protected virtual OptionModuleType[] ReadOptionModule(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            return DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, protocolModBus);
        }
       
        double GetMeterValue(ushort[] regs, double weight)
        {
            double value = 0d;
            ushort val1 = Convert.ToUInt16(regs[m_valueOffset]);
            ushort val2 = Convert.ToUInt16(regs[m_valueOffset + 1]);
            ushort val3 = Convert.ToUInt16(regs[m_valueOffset + 2]);
            ushort val4 = Convert.ToUInt16(regs[m_valueOffset + 3]);

            value = (long)(((ulong)val1 << 48) + ((ulong)val2 << 32) + ((ulong)val3 << 16) + val4) * weight;

            return value;
        }

        static double GetWeightOfInput(double weightValue) { return weightValue / 100; }
    }
}
