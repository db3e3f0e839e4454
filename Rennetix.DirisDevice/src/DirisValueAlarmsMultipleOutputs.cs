/*
 * Threshold alarms for Diris devices whose alarms sit on the outputs of optional modules. It reads
 * four option registers starting at 258 and treats each slot that holds INPUT_OUTPUT_OPTION as a
 * module with two alarm outputs. The base class then reads thresholds only for those outputs. The
 * per-output register indexes come from an XML attribute.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueAlarmsMultipleOutputs : DirisValueAlarms
    {
        private const int OPTIONS_START_ADDRESS = 258;
        private const int OPTIONS_REGISTERS_LENGTH = 4;
        private const int INPUT_OUTPUT_OPTION = 32;

        private const string XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_LIST = "AlarmsAddressesPerOutputList";
        public DirisValueAlarmsMultipleOutputs(XElement xml_node_param) : base()
        {
            if (xml_node_param != null)
            {
                XAttribute addrAttrib = xml_node_param.Attribute(XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_LIST);
                if (addrAttrib != null)
                {
                    // The pattern is unanchored, so it only needs six comma-separated numbers
                    // somewhere in the value; if none are found, the base class's one-entry
                    // default list is kept.
                    if (!Regex.IsMatch(addrAttrib.Value, @"(\d+,){5}\d+", RegexOptions.IgnorePatternWhitespace))
                    {
                        return;
                    }
                   alarmsAddressList = addrAttrib.Value.Split(',').Select(s => Int32.Parse(s)).ToArray();
                }
            }
        }

        protected override bool[] GetAvailableAlarmsPerOutput(Protocol.Protocol protocol)
        {
            ushort[] readValues = null;
            int outputsConfigured = 0;

            ProtocolModBus.ProtocolModBus pModBus = protocol as ProtocolModBus.ProtocolModBus;
            // Eight flags, two per option slot, for the four slots read below.
            bool[] alarmsAvailable = new bool[8];

            // Option slots {32,0,32,0} give flags {T,T,F,F,T,T,F,F}, so the base class uses four
            // address entries.
            readValues = pModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

            // A failed read leaves all eight flags false, so no thresholds are decoded.
            if (readValues != null)
            {
                for (int reg = 0; reg < OPTIONS_REGISTERS_LENGTH; reg++)
                {
                    if(readValues[reg]==INPUT_OUTPUT_OPTION)
                    {
                        alarmsAvailable[outputsConfigured++] = true;
                        alarmsAvailable[outputsConfigured++] = true;
                    }
                    else
                    {
                        alarmsAvailable[outputsConfigured++] = false;
                        alarmsAvailable[outputsConfigured++] = false;
                    }
                }
            }
            return alarmsAvailable;
        }

        /// <summary>
        /// Reads the same four option slots and reports presence as soon as one holds the
        /// input/output option; a failed read means not present.
        /// </summary>
        protected override bool CheckModulePresence(Protocol.Protocol protocol)
        {
            ushort[] readValues = null;
            bool  moduleFound = false;

            ProtocolModBus.ProtocolModBus pModBus = protocol as ProtocolModBus.ProtocolModBus;

            readValues = pModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (readValues != null)
            {
                foreach (var option in readValues)
                {
                    if (option == INPUT_OUTPUT_OPTION) 
                    {
                        moduleFound = true;
                        break;
                    }
                }
            }
            return moduleFound;
        }
    }
}
