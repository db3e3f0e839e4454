/*
 * Holds the shared B30 alarm-configuration logic. The constructor reads the alarm count, the
 * device input and output counts, and the alarm-name register layout from XML attributes, and the
 * protected helpers convert between raw register numbers and the criticality, acknowledgement,
 * input and output enums in both directions. Option lists for acknowledgement inputs and report
 * outputs are built either from the IO option modules the device reports or, in the EE100
 * variants, from the configured counts alone. Alarm names are read, tagged with their
 * firmware-version dependency and written only when the device's JBUS version reaches the
 * configured threshold. GetAlarmNames returns that version together with a name list, and
 * UpdateAlarmName and WriteAlarmName take both as input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Subclasses call these helpers when decoding and encoding alarm registers; every parameter
    /// field below stays 0 when its attribute is missing or is not a valid ushort.
    /// </summary>
    public class DirisValueAlarmsConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        protected const string XML_ATTR_NUMBER_OF_DEVICE_INPUTS = "NoOfDeviceInput";
        protected const string XML_ATTR_NUMBEROFALARMS = "NumberofAlarms";
        protected const string XML_ATTR_NUMBER_OF_DEVICE_OUTPUTS = "NoOfDeviceOutput";
        protected const string XML_ATTR_NAME_32BYTE_JBUS_VERSION = "Name32ByteJBusVersion";
        protected const string XML_ATTR_32BYTE_NAME_LENGTH = "LengthName32Byte";
        protected const string XML_ATTR_32BYTE_NAME_ADDRESS = "AddressName32Byte";

        /// <summary>
        /// Number of alarms; sets how many name slots GetAlarmNames reads, or fills with empty
        /// strings.
        /// </summary>
        protected ushort m_NumberofAlarms;

        /// <summary>
        /// Built-in input count; a value of 2 switches GetInputsNumberList to the numbering with
        /// two base inputs, and the EE100 input list offers exactly this many inputs.
        /// </summary>
        protected ushort m_NoOfDeviceInput;
        /// <summary>
        /// Built-in output count, read only by the EE100 output list.
        /// </summary>
        protected ushort m_NoOfDeviceOutput;
        /// <summary>
        /// Minimum JBUS version for alarm names; 0 turns name reading, writing and the support flag
        /// off whatever the device version is.
        /// </summary>
        protected ushort m_Name32ByteJBusVersion;
        /// <summary>
        /// Number of registers read and written per alarm name.
        /// </summary>
        protected ushort m_LengthName32Byte;
        /// <summary>
        /// Register address of the first alarm's name; each later name is read 16 registers after
        /// the previous one.
        /// </summary>
        protected ushort m_AddressName32Byte;
        /// <summary>
        /// Prefixes joined to an enum member name to form the EnumStringId of each offered option,
        /// e.g. "Inputs_" followed by the name of an Inputs member.
        /// </summary>
        protected string m_OutputEnumToStringIdPrefix = "Outputs_";
        protected string m_InputEnumToStringIdPrefix = "Inputs_";

        /// <summary>
        /// Each attribute is optional; ushort.TryParse leaves its field at 0 for text it cannot
        /// parse or that is out of range, such as "-1" or "70000", and a null node leaves every
        /// field at 0.
        /// </summary>
        public DirisValueAlarmsConfigurationB30(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attrib  = xml_node_param.Attribute(XML_ATTR_NUMBEROFALARMS);
                if (attrib != null)
                {
                    ushort.TryParse(attrib.Value, out m_NumberofAlarms);
                }
                attrib = xml_node_param.Attribute(XML_ATTR_NUMBER_OF_DEVICE_INPUTS);
                if (attrib != null)
                {
                    ushort.TryParse(attrib.Value, out m_NoOfDeviceInput);
                }

                attrib = xml_node_param.Attribute(XML_ATTR_NUMBER_OF_DEVICE_OUTPUTS);
                if (attrib != null)
                {
                    ushort.TryParse(attrib.Value, out m_NoOfDeviceOutput);
                }

                attrib = xml_node_param.Attribute(XML_ATTR_NAME_32BYTE_JBUS_VERSION);
                if (attrib != null)
                {
                    ushort.TryParse(attrib.Value, out m_Name32ByteJBusVersion);
                }

                attrib = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_LENGTH);
                if (attrib != null)
                {
                    ushort.TryParse(attrib.Value, out m_LengthName32Byte);
                }

                attrib = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_ADDRESS);
                if (attrib != null)
                {
                    ushort.TryParse(attrib.Value, out m_AddressName32Byte);
                }
            }
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // alarm cfg value ares from TD not from the device, so do not need to update the value from device
        }

        /// <summary>
        /// Decodes the criticality register: 0, 1 and 2 give NotUsed, Informative and
        /// EventGenerating, and any other number falls back to Informative rather than failing.
        /// </summary>
        protected virtual B30Criticality GetCriticality(ushort value)
        {
            var criticality = B30Criticality.Informative;
            switch (value)
            {
                case 0: { criticality = B30Criticality.NotUsed; break; }
                case 1: { criticality = B30Criticality.Informative; break; }
                case 2: { criticality = B30Criticality.EventGenerating; break; }
                default: break;
            }

            return criticality;
        }

        /// <summary>
        /// Decodes the acknowledgement register 0 to 2; an unknown number such as 7 falls back to
        /// ByNonLatching, the same result as 0.
        /// </summary>
        protected virtual Acknowledgment GetAcknowledgementMethod(ushort value)
        {
            var acknowledgement = Acknowledgment.ByNonLatching;
            switch (value)
            {
                case 0: { acknowledgement = Acknowledgment.ByNonLatching; break; }
                case 1: { acknowledgement = Acknowledgment.NonModifiable; break; }
                case 2: { acknowledgement = Acknowledgment.ByDigitalInput; break; }
                default: break;
            }

            return acknowledgement;
        }

        /// <summary>
        /// Register values 0 to 9 select Input1 to Input10, one less than the input number; 255 and
        /// every other unlisted value give None.
        /// </summary>
        protected virtual Inputs GetInputForAcknowlegement(ushort value)
        {
            var input = Inputs.None;
            switch (value)
            {
                case 0: { input = Inputs.Input1; break; }
                case 1: { input = Inputs.Input2; break; }
                case 2: { input = Inputs.Input3; break; }
                case 3: { input = Inputs.Input4; break; }
                case 4: { input = Inputs.Input5; break; }
                case 5: { input = Inputs.Input6; break; }
                case 6: { input = Inputs.Input7; break; }
                case 7: { input = Inputs.Input8; break; }
                case 8: { input = Inputs.Input9; break; }
                case 9: { input = Inputs.Input10; break; }
                case 255: { input = Inputs.None; break; }
                default: break;
            }

            return input;
        }

        /// <summary>
        /// Same zero-based scheme for up to eight outputs: 0 to 7 give Output1 to Output8, and 255
        /// or any other value gives None.
        /// </summary>
        protected virtual Outputs GetOutputForReport(ushort value)
        {
            var output = Outputs.None;
            switch (value)
            {
                case 0: { output = Outputs.Output1; break; }
                case 1: { output = Outputs.Output2; break; }
                case 2: { output = Outputs.Output3; break; }
                case 3: { output = Outputs.Output4; break; }
                case 4: { output = Outputs.Output5; break; }
                case 5: { output = Outputs.Output6; break; }
                case 6: { output = Outputs.Output7; break; }
                case 7: { output = Outputs.Output8; break; }
                case 255: { output = Outputs.None; break; }
                default: break;
            }

            return output;
        }

        /// <summary>
        /// Inverse of GetCriticality; an enum value other than the three handled ones encodes as 0,
        /// which decodes back as NotUsed.
        /// </summary>
        protected virtual ushort SetCriticality(B30Criticality criticality)
        {
            ushort value = 0;
            switch (criticality)
            {
                case B30Criticality.NotUsed: { value = 0; break; }
                case B30Criticality.Informative: { value = 1; break; }
                case B30Criticality.EventGenerating: { value = 2; break; }
                default: break;
            }

            return value;
        }

        /// <summary>
        /// Inverse of GetAcknowledgementMethod; an unhandled member encodes as 0.
        /// </summary>
        protected virtual ushort SetAcknowledgementMethod(Acknowledgment acknowledgement)
        {
            ushort value = 0;
            switch (acknowledgement)
            {
                case Acknowledgment.ByNonLatching: { value = 0; break; }
                case Acknowledgment.NonModifiable: { value = 1; break; }
                case Acknowledgment.ByDigitalInput: { value = 2; break; }
                default: break;
            }

            return value;
        }

        /// <summary>
        /// Inverse of GetInputForAcknowlegement, so Input3 becomes 2; None and any unhandled member
        /// encode as 255.
        /// </summary>
        protected virtual ushort SetInputForAcknowlegement(Inputs input)
        {
            ushort value = 255;
            switch (input)
            {
                case Inputs.Input1: { value = 0; break; }
                case Inputs.Input2: { value = 1; break; }
                case Inputs.Input3: { value = 2; break; }
                case Inputs.Input4: { value = 3; break; }
                case Inputs.Input5: { value = 4; break; }
                case Inputs.Input6: { value = 5; break; }
                case Inputs.Input7: { value = 6; break; }
                case Inputs.Input8: { value = 7; break; }
                case Inputs.Input9: { value = 8; break; }
                case Inputs.Input10: { value = 9; break; }
                case Inputs.None: { value = 255; break; }
                default: break;
            }

            return value;
        }

        /// <summary>
        /// Inverse of GetOutputForReport; None and any unhandled member encode as 255.
        /// </summary>
        protected virtual ushort SetOutputForReport(Outputs output)
        {
            ushort value = 255;
            switch (output)
            {
                case Outputs.Output1: { value = 0; break; }
                case Outputs.Output2: { value = 1; break; }
                case Outputs.Output3: { value = 2; break; }
                case Outputs.Output4: { value = 3; break; }
                case Outputs.Output5: { value = 4; break; }
                case Outputs.Output6: { value = 5; break; }
                case Outputs.Output7: { value = 6; break; }
                case Outputs.Output8: { value = 7; break; }
                case Outputs.None: { value = 255; break; }
                default: break;
            }

            return value;
        }

        /// <summary>
        /// Offers the built-in inputs plus two inputs for each IO option module the device reports;
        /// if the module query returns null, the list is empty, without even the None entry.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            OptionModuleType[] optionModStatus;
            ProtocolModBus.ProtocolModBus modbusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            List<EnumValue> enumValues = new List<EnumValue>();

            optionModStatus = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, modbusProtocol);
            if (optionModStatus != null)
            {
                var availableInpusts = GetInputsNumberList(optionModStatus);
                foreach (var item in availableInpusts)
                {
                    // Each one-based input number becomes its zero-based register value, matching
                    // SetInputForAcknowlegement: input 4 gives Value 3, and the label uses the
                    // Inputs name cast from that same number.
                    enumValues.Add(new EnumValue { Value = item - 1, EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)(item - 1)).ToString() });
                }
                // The None choice is appended last, with the register value 255 that
                // GetInputForAcknowlegement decodes as None.
                enumValues.Add(new EnumValue { Value = 255, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.None.ToString() });
            }

            return enumValues;
        }

        /// <summary>
        /// Outputs come only from IO option modules; if modules are found but none is of type IO,
        /// the list holds just the None entry.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            OptionModuleType[] optionModStatus;
            ProtocolModBus.ProtocolModBus modbusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            List<EnumValue> enumValues = new List<EnumValue>();

            optionModStatus = DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(Cfg, modbusProtocol);
            if (optionModStatus != null)
            {
                var availableOutputs = GetOutputsNumberList(optionModStatus);
                foreach (var item in availableOutputs)
                {
                    enumValues.Add(new EnumValue { Value = item - 1, EnumStringId = m_OutputEnumToStringIdPrefix + ((Outputs)(item - 1)).ToString() });
                }
                enumValues.Add(new EnumValue { Value = 8, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.None.ToString() });
            }

            return enumValues;
        }

        /// <summary>
        /// Inputs are numbered from 1 by slot position, so a non-IO slot leaves a gap. With two
        /// built-in inputs and modules [IO, other, IO] the list is 1, 2, then 3, 4 from slot 0 and
        /// 7, 8 from slot 2.
        /// </summary>
        private List<int> GetInputsNumberList(OptionModuleType[] optionModule)
        {
            List<int> inputList = new List<int>();
            if (m_NoOfDeviceInput == 2)
            {
                inputList.Add(1);
                inputList.Add(2);
                for (int i = 0; i < optionModule.Length; i++)
                {
                    if (optionModule[i] == OptionModuleType.IO)
                    {
                        inputList.Add(i * 2 + 3);
                        inputList.Add(i * 2 + 3 + 1);
                    }
                }
            }
            else
            {
                // Any other built-in count is treated as a single input; modules [IO, IO] then
                // give 1, 2, 3, 4, 5.
                inputList.Add(1);
                for (int i = 0; i < optionModule.Length; i++)
                {
                    if (optionModule[i] == OptionModuleType.IO)
                    {
                        inputList.Add(i * 2 + 2);
                        inputList.Add(i * 2 + 2 + 1);
                    }
                }

            }
            return inputList;

        }

        /// <summary>
        /// An IO module at slot i contributes outputs 2i+1 and 2i+2; modules [other, IO] give 3 and
        /// 4.
        /// </summary>
        private List<int> GetOutputsNumberList(OptionModuleType[] optionModule)
        {
            List<int> outputList = new List<int>();
            for (int i = 0; i < optionModule.Length; i++)
            {
                if (optionModule[i] == OptionModuleType.IO)
                {
                    outputList.Add(i * 2 + 1);
                    outputList.Add(i * 2 + 1 + 1);
                }
            }

            return outputList;
        }


        /// <summary>
        /// Queries no modules and offers inputs 1 to m_NoOfDeviceInput: three inputs give values 0,
        /// 1 and 2 plus None at 255, and a count of 0 offers only None.
        /// </summary>
        protected IList<EnumValue> GetAvailableInputsForAcknowlegementEE100()
        {
            List<EnumValue> enumValues = new List<EnumValue>();
            List<int> availableInpusts = new List<int>();
            for (int i = 1; i <= m_NoOfDeviceInput; i++)
            {
                availableInpusts.Add(i);
            }
            foreach (var item in availableInpusts)
            {
                enumValues.Add(new EnumValue { Value = item - 1, EnumStringId = m_InputEnumToStringIdPrefix + ((Inputs)(item - 1)).ToString() });
            }
            enumValues.Add(new EnumValue { Value = 255, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.None.ToString() });


            return enumValues;
        }

        /// <summary>
        /// Same for outputs 1 to m_NoOfDeviceOutput, with no module query.
        /// </summary>
        protected IList<EnumValue> GetAvailableOutputForReportEE100()
        {
            List<EnumValue> enumValues = new List<EnumValue>();
            List<int> availableoutputs = new List<int>();
            for (int i = 1; i <= m_NoOfDeviceOutput; i++)
            {
                availableoutputs.Add(i);
            }
            foreach (var item in availableoutputs)
            {
                enumValues.Add(new EnumValue { Value = item - 1, EnumStringId = m_OutputEnumToStringIdPrefix + ((Outputs)(item - 1)).ToString() });
            }
            enumValues.Add(new EnumValue { Value = 8, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.None.ToString() });



            return enumValues;
        }
        /// <summary>
        /// Returns one name per alarm, in alarm order, and hands back the JBUS version it fetched
        /// so the caller can pass it on to UpdateAlarmName and WriteAlarmName.
        /// </summary>
        protected IList<string> GetAlarmNames(out double jbusVersion)
        {
            IList<string> alarmNames = new List<string>();
            jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            ProtocolModBus.ProtocolModBus protocolModbus = Protocol as ProtocolModBus.ProtocolModBus;
            // Names are read only on firmware at or above the configured threshold, and a
            // threshold of 0 turns the feature off.
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion!= 0)
            {
               
                ushort currentAddress = m_AddressName32Byte;
                for (int i = 0; i < m_NumberofAlarms; i++)
                {
                    
                    // Each alarm's name is a separate read; with start address 1000 and three
                    // alarms the reads begin at 1000, 1016 and 1032.
                    var values = protocolModbus.ReadOperation(currentAddress, m_LengthName32Byte, null);
                    if (values != null)
                    {
                        alarmNames.Add(DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(values));
                    }
                    else
                    {
                        // A failed read still adds an empty entry, so the names after it keep
                        // their alarm index.
                        alarmNames.Add(string.Empty);
                    }
                    currentAddress += 16;
                }
            }
            else
            {
                // Firmware below the threshold gets empty names, keeping the count equal to
                // m_NumberofAlarms.
                for (int i = 0; i < m_NumberofAlarms; i++)
                    alarmNames.Add(string.Empty);
            }
            return alarmNames;
        }
        /// <summary>
        /// Copies the i-th name onto the alarm when the list is long enough and otherwise leaves
        /// the name unchanged. It then records under the "Name" key the minimum JBUS version and
        /// whether the current version supports names, using the same test as GetAlarmNames.
        /// </summary>
        protected void UpdateAlarmName(double jbusVersion, IList<string> alarmNames,int i , CAlarmB30 alarm)
        {
            if (alarmNames.Count > i)
                alarm.Name = alarmNames[i];

            bool isNameSupported = jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0;

            // Replacing an existing entry instead of adding one means repeated updates of the same
            // alarm never call Add on a key that is already present.
            if (alarm.PropertyDependencyDictionary.Keys.Contains("Name"))
                alarm.PropertyDependencyDictionary["Name"] = new CPropertyDependencyItem { MinJbusVersion = m_Name32ByteJBusVersion,IsSupportedInCurrentVersion = isNameSupported };
            else
                alarm.PropertyDependencyDictionary.Add("Name", new CPropertyDependencyItem { MinJbusVersion = m_Name32ByteJBusVersion, IsSupportedInCurrentVersion = isNameSupported });


        }
        /// <summary>
        /// Encodes the name into m_LengthName32Byte words and writes them at the address the caller
        /// passes in.
        /// </summary>
        protected ICmdResult WriteAlarmName(string s_dev_name, string alarmName, ushort address, double jbusVersion, ProtocolModBus.ProtocolModBus protocolModBus, ProtocolModBus.ServiceModBusCfg serviceModbusConfig)
        {
            ICmdResult result = null;
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
            {
                ushort[] setValuesArray = new ushort[(int)m_LengthName32Byte];
                setValuesArray = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(alarmName, m_LengthName32Byte);
                result = protocolModBus.Write(s_dev_name, serviceModbusConfig, address, setValuesArray);
            }
            else
            {
                // Below the name threshold nothing is written and an OK result is returned, so an
                // unsupported name does not fail the save of the rest of an alarm's settings.
                result = new CmdResultOK(s_dev_name, serviceModbusConfig.ServiceName);
            }
            return result;
        }
        /// <summary>
        /// The register value becomes a SystemAlarmType by a direct cast, so the number passes
        /// through without being checked against the enum's members.
        /// </summary>
        protected SystemAlarmType GetSystemAlarmType(ushort value)
        {
            SystemAlarmType type = SystemAlarmType.None;
            try
            {
                type = (SystemAlarmType)value;
            }
            catch
            {
                type = SystemAlarmType.None;
            }
            return type;
        }
        /// <summary>
        /// Encodes the type as its numeric value by a direct cast.
        /// </summary>
        protected ushort SetSystemAlarmType(SystemAlarmType alarmType)
        {
            ushort type = 0;
            try
            {
                type = (ushort)alarmType;
            }
            catch
            {
                type = 0;
            }
            return type;
        }

        
    }
}
