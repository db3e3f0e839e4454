/*
 * Maps the raw 16-bit register codes of a meter's logical, pulse and analog I/O to and from the
 * typed enums the rest of the program uses, and reads and writes the 32-byte I/O names over
 * Modbus. The constructor copies register addresses, lengths, offsets, counts and version
 * thresholds from XML attributes into protected UInt16 fields, so it must run before any helper
 * that depends on them. The Get* methods decode codes read from the device, and the matching Set*
 * methods encode enum values back into codes for writing. Get32ByteNames reads names only when the
 * device's version reaches the configured name threshold, and Set32ByteName writes one name block.
 */
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
namespace Rennetix.DirisDevice
{
    ///<summary>
    ///Diris Meter Base B30
    ///</summary>
    public class DirisValueIOConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// Attribute names and fields holding how many inputs and outputs the configuration
        /// declares.
        /// </summary>
        protected const string XML_ATTR_NUMBEROF_INPUTS = "NumberofInputs";
        protected const string XML_ATTR_NUMBEROF_OUTPUTS = "NumberofOutputs";
        protected UInt16 m_NumberofInputs;
        protected UInt16 m_NumberofOutputs;

        /// <summary>
        /// Attribute names and fields for the output register block's start address and its length
        /// in words.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_OUTPUTS = "AddressOutput";
        protected const string XML_ATTR_LENGTH_OUTPUTS = "LengthOutput";
        protected UInt16 m_AddressOutputs;
        protected UInt16 m_LengthOutputs;

        /// <summary>
        /// Per-occurrence offsets for inputs and outputs, read from the XML attributes
        /// "InputOffset" and "OutputOffset".
        /// </summary>
        protected const string XML_ATTR_OCCURANCE_INTPUTS = "InputOffset";
        protected const string XML_ATTR_OCCURANCE_OUTPUTS = "OutputOffset";
        protected UInt16 m_OutputsOffset;
        protected UInt16 m_InputOffset;

        /// <summary>
        /// Register layout for the multi-fluid feature: block address, length, per-occurrence
        /// offset and the address of its 32-byte name; each is zero when its attribute is absent or
        /// malformed.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_MULTIFLUID = "MultiFluidAddress";
        protected const string XML_ATTR_LENGTH_MULTIFLUID = "MultiFluidLength";
        protected const string XML_ATTR_OCCURANCE_OFFSET_MULTIFLUID = "MultiFluidOffest";
        protected const string XML_ATTR_MULTIFLUID_NAME_ADDRESS = "AddressMultiFluidName32Byte";
        protected UInt16 m_AddressMultiFluid;
        protected UInt16 m_LenghtMultiFluid;
        protected UInt16 m_OccuranceOffsetMultiFluid;
        protected UInt16 m_AddressMultiFluidName32Byte;

        /// <summary>
        /// Version thresholds and name-block layout for the 32-byte I/O names;
        /// m_Name32ByteJBusVersion gates Get32ByteNames, and a value of zero turns name reading off
        /// entirely.
        /// </summary>
        protected const string XML_ATTR_EXTENDEDNAME_JBUSVERSION = "ExtendedNameJBusVersion";
        protected const string XML_ATTR_NAME_32BYTE_JBUS_VERSION = "Name32ByteJBusVersion";
        protected const string XML_ATTR_ANALOG_I_O_NAME_LENGTH = "LengthName32Byte";
        protected const string XML_ATTR_INPUT_NAME_ADDRESS = "AddressInputName32Byte";
        protected const string XML_ATTR_OUTPUT_NAME_ADDRESS = "AddressOutputName32Byte";
        protected UInt16 m_ExtendedNameJBusVersion;
        protected UInt16 m_Name32ByteJBusVersion;
        protected UInt16 m_Length32Byte;
        protected UInt16 m_AddressInputName32Byte;
        protected UInt16 m_AddressOutputName32Byte;

        /// <summary>
        /// Overridden with an empty body, so calling it on this type does nothing, whatever
        /// cacheParam holds.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null) { }

        /// <summary>
        /// The base constructor runs first; then each attribute is parsed into its field
        /// independently, so one bad attribute does not stop the others from being read.
        /// </summary>
        public DirisValueIOConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {

            XAttribute xml_attr_cfg_local;
            // The first group of attributes is read only inside this null check, while the
            // multi-fluid and extended-name attributes below use null-conditional access; with a
            // null node both paths skip every attribute.
            if (xml_node_param != null)
            {

                // Missing attributes leave the field untouched, but a present value that fails to
                // parse, such as "abc", "-1" or "70000", makes TryParse write 0 into the field.
                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_NUMBEROF_INPUTS);
                if (xml_attr_cfg_local != null)
                {           
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_NumberofInputs))
                    {

                    }
                }
                else
                {

                }
                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_NUMBEROF_OUTPUTS);
                if (xml_attr_cfg_local != null)
                {            
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_NumberofOutputs))
                    {

                    }
                }
                else
                {

                }

                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_ADDRESS_OUTPUTS);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_AddressOutputs))
                    {

                    }
                }
                else
                {

                }

                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_LENGTH_OUTPUTS);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_LengthOutputs))
                    {

                    }
                }
                else
                {

                }

                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_OCCURANCE_INTPUTS);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_InputOffset))
                    {

                    }
                }
                else
                {

                }

                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_OCCURANCE_OUTPUTS);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_OutputsOffset))
                    {

                    }
                }
                else
                {

                }

                // Read the version threshold that decides whether Get32ByteNames reads name blocks
                // from the device at all.
                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_NAME_32BYTE_JBUS_VERSION);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_Name32ByteJBusVersion))
                    {

                    }
                }
                else
                {

                }

                // Word count to read for each name block; Get32ByteNames passes it as the read
                // length, while the stride between blocks stays fixed at 16 words.
                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_ANALOG_I_O_NAME_LENGTH);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_Length32Byte))
                    {

                    }
                }
                else
                {

                }

                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_INPUT_NAME_ADDRESS);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_AddressInputName32Byte))
                    {

                    }
                }
                else
                {

                }

                xml_attr_cfg_local = xml_node_param.Attribute(XML_ATTR_OUTPUT_NAME_ADDRESS);
                if (xml_attr_cfg_local != null)
                {
                    if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_AddressOutputName32Byte))
                    {

                    }
                }
                else
                {

                }
            }
            else
            {

            }

            // From here on, null-conditional access turns a null node into a null attribute, so
            // the fields are simply left unset.
            xml_attr_cfg_local = xml_node_param?.Attribute(XML_ATTR_ADDRESS_MULTIFLUID);
            if (xml_attr_cfg_local != null)
            {
                if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_AddressMultiFluid))
                {

                }
            }
            else
            {

            }

            xml_attr_cfg_local = xml_node_param?.Attribute(XML_ATTR_LENGTH_MULTIFLUID);
            if (xml_attr_cfg_local != null)
            {
                if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_LenghtMultiFluid))
                {

                }
            }
            else
            {

            }

            xml_attr_cfg_local = xml_node_param?.Attribute(XML_ATTR_OCCURANCE_OFFSET_MULTIFLUID);
            if (xml_attr_cfg_local != null)
            {
                if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_OccuranceOffsetMultiFluid))
                {

                }
            }
            else
            {

            }

            xml_attr_cfg_local = xml_node_param?.Attribute(XML_ATTR_MULTIFLUID_NAME_ADDRESS);
            if (xml_attr_cfg_local != null)
            {
                if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_AddressMultiFluidName32Byte))
                {

                }
            }
            else
            {

            }

            // Stored for use elsewhere; no method in this class reads m_ExtendedNameJBusVersion.
            xml_attr_cfg_local = xml_node_param?.Attribute(XML_ATTR_EXTENDEDNAME_JBUSVERSION);
            if (xml_attr_cfg_local != null)
            {
                if (!UInt16.TryParse(xml_attr_cfg_local.Value, out m_ExtendedNameJBusVersion))
                {

                }
            }
            else
            {

            }

        }

        /// <summary>
        /// Decodes a logical I/O mode register; SetMode is its inverse for codes 0 to 5.
        /// </summary>
        protected virtual LogicalIOMode GetMode(UInt16 value, UInt16 multifluidEnabled)
        {
            // Codes outside 0 to 5 fall through the switch and keep this OFF default.
            LogicalIOMode mode = LogicalIOMode.OFF;

            switch (value)
            {
                case 0:
                    mode = LogicalIOMode.OFF;
                    break;

                case 1:
                    mode = LogicalIOMode.IN;
                    break;

                case 2:
                    mode = LogicalIOMode.OUT;
                    break;

                case 3:
                    mode = LogicalIOMode.Input_Meter;
                    break;

                case 4:
                    mode = LogicalIOMode.Input_Meter_IR;
                    break;

                case 5:
                    mode = LogicalIOMode.Alarm;
                    break;
            }
            // The multi-fluid flag only overrides a mode that decoded as OFF: value 0 with flag 1
            // gives MULTI_FLUID, value 9 with flag 1 also gives MULTI_FLUID, but value 2 with flag
            // 1 stays OUT, and any flag other than exactly 1 is ignored.
            if (mode == LogicalIOMode.OFF && multifluidEnabled == 1)
            {
                mode = LogicalIOMode.MULTI_FLUID;
            }

            return mode;
        }

        /// <summary>
        /// Decodes a pulse-meter unit code and falls back to a version-dependent default when the
        /// result is not among the units this device offers.
        /// </summary>
        protected virtual PulseUnit GetPulseMeterUnit(UInt16 value, double jbusVersion, double extendedUnitJbusVersion, IList<EnumValue> availableUnit)
        {
            // The conversion depends on both versions, so the same raw code can yield different
            // units on older and newer devices.
            PulseUnit pulseunit = EnumConversion.GetPulseUnit(value, jbusVersion, extendedUnitJbusVersion);
            // A unit counts as available when some entry's Value equals the enum's integer value;
            // no match means the decoded unit is replaced below.
            if (availableUnit.FirstOrDefault(p => p.Value == (int)pulseunit) == null)
            {
                # region Default Diris Value
                // Example: a device version of 3.0 against an extended-unit threshold of 2.0 falls
                // back to GVARh, while 1.5 against 2.0 falls back to kWStd.
                if (jbusVersion >= extendedUnitJbusVersion)
                {
                    pulseunit = PulseUnit.GVARh;
                }
                else
                {
                    pulseunit = PulseUnit.kWStd;
                }
                # endregion
            }

            return pulseunit;
        }

        /// <summary>
        /// Only code 1 selects the 0-20 range; 0 and every other code decode as the 4-20 range, so
        /// an unknown code is not reported as an error.
        /// </summary>
        protected virtual AnalogicalMode GetIOType(UInt16 value)
        {
            AnalogicalMode type = AnalogicalMode.INPUT_4_20;
            switch (value)
            {
                case 0:
                    type = AnalogicalMode.INPUT_4_20;
                    break;

                case 1:
                    type = AnalogicalMode.INPUT_0_20;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Decodes codes 0 to 13; code 13 and any code above it both decode to None, so
        /// SetAnalogUnit writes 13 back for any unexpected input.
        /// </summary>
        protected virtual AnalogicalIOUnit GetAnalogInputUnit(UInt16 value)
        {
            AnalogicalIOUnit unit = AnalogicalIOUnit.None; // return the default entry in case of an invalid value
            switch (value)
            {
                case 0:
                    unit = AnalogicalIOUnit.kW;
                    break;

                case 1:
                    unit = AnalogicalIOUnit.MW;
                    break;

                case 2:
                    unit = AnalogicalIOUnit.GW;
                    break;

                case 3:
                    unit = AnalogicalIOUnit.kVAr;
                    break;

                case 4:
                    unit = AnalogicalIOUnit.MVAr;
                    break;

                case 5:
                    unit = AnalogicalIOUnit.GVAr;
                    break;

                case 6:
                    unit = AnalogicalIOUnit.kVAr_H;
                    break;

                case 7:
                    unit = AnalogicalIOUnit.MVAr_H;
                    break;

                case 8:
                    unit = AnalogicalIOUnit.GVAr_H;
                    break;

                case 9:
                    unit = AnalogicalIOUnit.kVA;
                    break;

                case 10:
                    unit = AnalogicalIOUnit.MVA;
                    break;

                case 11:
                    unit = AnalogicalIOUnit.GVA;
                    break;

                case 12:
                    unit = AnalogicalIOUnit.KPI; // BOF required value
                    break;

                case 13:
                    unit = AnalogicalIOUnit.None; // return the default entry in case of an invalid value
                    break;
            }

            return unit;
        }

        /// <summary>
        /// Encodes a logical mode; MULTI_FLUID is written as 0, the same code as OFF, because
        /// GetMode rebuilds MULTI_FLUID from the separate flag rather than from this register.
        /// </summary>
        protected virtual UInt16 SetMode(LogicalIOMode mode)
        {
            // Any enum value not listed below is written as 0.
            UInt16 value = 0;

            switch (mode)
            {
                case LogicalIOMode.OFF:
                case LogicalIOMode.MULTI_FLUID:
                    value = 0;
                    break;

                case LogicalIOMode.IN:
                    value = 1;
                    break;

                case LogicalIOMode.OUT:
                    value = 2;
                    break;

                case LogicalIOMode.Input_Meter:
                    value = 3;
                    break;

                case LogicalIOMode.Input_Meter_IR:
                    value = 4;
                    break;

                case LogicalIOMode.Alarm:
                    value = 5;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Encodes a pulse unit; unlisted units keep the default 6, which is also GVARh's code, so
        /// they are written as GVARh.
        /// </summary>
        protected virtual UInt16 SetPulseMeterUnit(PulseUnit unit)
        {
            // Codes 9, 19 and 29 are never produced by this switch.
            UInt16 value = 6;

            switch (unit)
            {
                case PulseUnit.Wh:
                    value = 0;
                    break;

                case PulseUnit.kWh:
                    value = 1;
                    break;

                case PulseUnit.MWh:
                    value = 2;
                    break;

                case PulseUnit.GWh:
                    value = 3;
                    break;

                case PulseUnit.kVARh:
                    value = 4;
                    break;

                case PulseUnit.MVARh:
                    value = 5;
                    break;

                case PulseUnit.GVARh:
                    value = 6;
                    break;

                case PulseUnit.kVARh_H:
                    value = 7;
                    break;

                case PulseUnit.MVARh_H:
                    value = 8;
                    break;

                case PulseUnit.kStd:
                    value = 10;
                    break;

                case PulseUnit.MStd:
                    value = 11;
                    break;

                case PulseUnit.GStd:
                    value = 12;
                    break;

                case PulseUnit.KStdh:
                    value = 13;
                    break;

                case PulseUnit.MStdh:
                    value = 14;
                    break;

                case PulseUnit.GStdh:
                    value = 15;
                    break;

                case PulseUnit.kVAh:
                    value = 16;
                    break;

                case PulseUnit.MVAh:
                    value = 17;
                    break;

                case PulseUnit.Wh10:
                    value = 18;
                    break;

                case PulseUnit.kVAh10:
                    value = 20;
                    break;

                case PulseUnit.MVAh10:
                    value = 21;
                    break;

                case PulseUnit.GVAh10:
                    value = 22;
                    break;

                case PulseUnit.kWh10:
                    value = 23;
                    break;

                case PulseUnit.MWh10:
                    value = 24;
                    break;

                case PulseUnit.GWh10:
                    value = 25;
                    break;

                case PulseUnit.kVARh10:
                    value = 26;
                    break;

                case PulseUnit.MVARh10:
                    value = 27;
                    break;

                case PulseUnit.GVARh10:
                    value = 28;
                    break;

                // kWStd and kVARh_H10 share code 30, so this encoding is not one-to-one and the
                // two cannot be told apart once written.
                case PulseUnit.kWStd:
                case PulseUnit.kVARh_H10:
                    value = 30;
                    break;

                case PulseUnit.MVARh_H10:
                    value = 31;
                    break;

                case PulseUnit.GVARh_H10:
                    value = 32;
                    break;

                case PulseUnit.kStd10:
                    value = 33;
                    break;

                case PulseUnit.MStd10:
                    value = 34;
                    break;

                case PulseUnit.GStd10:
                    value = 35;
                    break;

                case PulseUnit.KStdh10:
                    value = 36;
                    break;

                case PulseUnit.MStdh10:
                    value = 37;
                    break;

                case PulseUnit.GStdh10:
                    value = 38;
                    break;
            }

            return value;
        }
        /// <summary>
        /// Inverse of GetAnalogInputUnit: kW to None map to 0 to 13 in order, and any other unit
        /// also becomes 13.
        /// </summary>
        protected virtual UInt16 SetAnalogUnit(AnalogicalIOUnit unit)
        {
            UInt16 value = 13; // return the default entry in case of an invalid value

            switch (unit)
            {
                case AnalogicalIOUnit.kW:
                    value = 0;
                    break;

                case AnalogicalIOUnit.MW:
                    value = 1;
                    break;

                case AnalogicalIOUnit.GW:
                    value = 2;
                    break;

                case AnalogicalIOUnit.kVAr:
                    value = 3;
                    break;

                case AnalogicalIOUnit.MVAr:
                    value = 4;
                    break;

                case AnalogicalIOUnit.GVAr:
                    value = 5;
                    break;

                case AnalogicalIOUnit.kVAr_H:
                    value = 6;
                    break;

                case AnalogicalIOUnit.MVAr_H:
                    value = 7;
                    break;

                case AnalogicalIOUnit.GVAr_H:
                    value = 8;
                    break;

                case AnalogicalIOUnit.kVA:
                    value = 9;
                    break;

                case AnalogicalIOUnit.MVA:
                    value = 10;
                    break;

                case AnalogicalIOUnit.GVA:
                    value = 11;
                    break;

                case AnalogicalIOUnit.KPI: // BOF required value
                    value = 12;
                    break;

                case AnalogicalIOUnit.None:
                    value = 13;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Inverse of GetIOType: INPUT_0_20 becomes 1, and every other mode, including INPUT_4_20,
        /// becomes 0.
        /// </summary>
        protected virtual UInt16 SetAnalogType(AnalogicalMode inputType)
        {
            UInt16 value = 0;

            switch (inputType)
            {
                case AnalogicalMode.INPUT_4_20:
                    value = 0;
                    break;

                case AnalogicalMode.INPUT_0_20:
                    value = 1;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Returns one name per entry in ioNumbers, in the same order, so callers can pair names
        /// with their I/O positionally.
        /// </summary>
        protected IList<string> Get32ByteNames(UInt16 baseStartAddress, UInt16 length, List<int> ioNumbers, out double jbusVersion)
        {
            IList<string> names = new List<string>();

            // jbusVersion is always assigned, even when names are skipped, so callers get the
            // device version from every call.
            jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            // A threshold of 0 disables name reading even on devices with a high version;
            // otherwise the device version must be at least the threshold.
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
            {
                for (int iIndex = 0; iIndex < ioNumbers.Count; iIndex++)
                {
                    // I/O numbers are 1-based and each name occupies 16 words: base 1000 and I/O 3
                    // give 1000 + (3-1)*16 = 1032; the cast to ushort wraps any sum above 65535.
                    ushort address = (ushort)(baseStartAddress + ((ioNumbers[iIndex] - 1)*16));
                    // Each name is a separate read of `length` words from the Protocol cast to
                    // ProtocolModBus, so the number of reads equals ioNumbers.Count.
                    ushort[] writeValue = ((ProtocolModBus.ProtocolModBus)Protocol).ReadOperation(address, length);
                    // A null result from the read adds an empty string, keeping the list aligned
                    // with ioNumbers instead of shortening it.
                    if (writeValue != null)
                    {
                        // Word order is reversed during decoding, matching the reverse encoding
                        // used by Set32ByteName.
                        names.Add(DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(writeValue));
                    }
                    else
                    {
                        names.Add(string.Empty);
                    }
                }
            }
            else
            {
                // When names are not supported, the list still gets one empty string per requested
                // I/O so its length matches ioNumbers.
                for (int iIndex = 0; iIndex < ioNumbers.Count; iIndex++)
                    names.Add(string.Empty);
            }
            return names;
        }

        /// <summary>
        /// Encodes the name into 16 words in reversed word order and writes them at the given
        /// address; Get32ByteNames decodes this same layout.
        /// </summary>
        protected void Set32ByteName(string name, ushort address, string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus,  ProtocolModBus.ServiceModBusCfg serviceModbusCfg)
        {
            ICmdResult cmdResult = null;
            ushort[] writeValue;
            ushort[] tempValue = new ushort[16];
            // The copy loop below needs the converter to return at least 16 words; fewer would
            // throw IndexOutOfRangeException.
            writeValue = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(name, 16);

            // Copying into a fresh 16-word array fixes the write length at exactly 16 words,
            // whatever the converter returned.
            for (int index = 0; index < 16; index++)
            {
                tempValue[index] = writeValue[index];
            }
            // The name is written in a single write call.
            cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, address, tempValue);
        }
    }
}
