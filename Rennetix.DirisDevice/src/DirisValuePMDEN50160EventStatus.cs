/*
 * Reads a configured number of per-event occurrence flags, one Modbus read per event, at addresses
 * spaced by a configured offset. Each flag is recorded as Occured or NotOccured in a
 * CEN50160EventsStatus list. The XML constructor sets the count and the spacing. The parameterless
 * constructor leaves both at 0, so ReadServiceForced then reads nothing and returns null.
 * UpdateServiceValue is empty because ReadServiceForced fills the service value itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Services.Metrology;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value for EN50160 Event Log status
    /// </summary>
    public class DirisValuePMDEN50160EventStatus : DeviceValue
    {
        /// <summary>
        /// Sets no proto value, and the event count stays 0.
        /// </summary>
        public DirisValuePMDEN50160EventStatus()
        {
            this.m_serviceValue = new CEN50160EventsStatus();
        }

        /// <summary>
        /// This constant is for the XML attribute OccurencesOffset
        /// </summary>
        private string XML_OCCURENCES_OFFSET_STR = "OccurencesOffset";

        /// <summary>
        /// This constant is for the XML attribute EventOccurences
        /// </summary>
        private string XML_EVENT_OCCURENCES_STR = "EventOccurences";

        /// <summary>
        /// This variable decides the number if events
        /// </summary>
        private ushort m_EventsOccurances;

        /// <summary>
        /// This variable The offset between the register for two successive event occurences
        /// </summary>
        private ushort m_OccuranceOffset;

        /// <summary>
        /// A missing or unparsable attribute calls Debug.Fail, which is compiled out of builds
        /// without DEBUG, and the field stays 0.
        /// </summary>
        public DirisValuePMDEN50160EventStatus(System.Xml.Linq.XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                System.Xml.Linq.XAttribute attrib = xml_node_param.Attribute(XML_OCCURENCES_OFFSET_STR);
                if (attrib != null)
                {
                    if (!ushort.TryParse(attrib.Value, out m_OccuranceOffset))
                    {
                        System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Failed to process the offset for the Event log data");
                    }
                }
                else
                {
                    System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Failed to find the Offset value for Event log data");
                }

                attrib = xml_node_param.Attribute(XML_EVENT_OCCURENCES_STR);
                if (attrib != null)
                {
                    if (!ushort.TryParse(attrib.Value, out m_EventsOccurances))
                    {
                        System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Failed to get the event occurences in Configuration file");
                    }
                }
                else
                {
                    System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Failed to find the Event Occurences in configuration file");
                }
            }
            else
                System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Failed to get the configuration value");

            m_serviceValue = new CEN50160EventsStatus();
        }

        /// <summary>
        /// Translate the value from ProtoValue to ServiceValue
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Read the Registers based on the conditions
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult Result = null;

            // Every read uses the configured length, but only its first word is examined.
            ushort RegisterAddress = (this.Cfg as ProtocolModBus.ServiceModBusCfg).StartAddress;
            ushort NumRegister = (this.Cfg as ProtocolModBus.ServiceModBusCfg).Len;
            ushort[] regs;

            EN50160EventStatus eventOccurance = EN50160EventStatus.NotOccured;

            // The status list is replaced on each call, so a read that fails part way leaves only
            // the entries added before it.
            ProtocolModBus.ProtocolModBus protocolModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
            (this.m_serviceValue as CEN50160EventsStatus).EN50160EventsStatus = new List<IEN50160EventStatus>();

            int count = 0;

            // Example: StartAddress 1000, offset 20 and count 3 give reads at 1000, 1020 and 1040.
            // The address sum is cast to ushort and wraps past 65535.
            while (count < this.m_EventsOccurances)
            {
                RegisterAddress = (ushort)((this.Cfg as ProtocolModBus.ServiceModBusCfg).StartAddress + (this.m_OccuranceOffset * count));
                regs = protocolModBus.ReadOperation(RegisterAddress, NumRegister, null);

                if (regs != null && regs.Length > 0)
                {
                    // Only a first word equal to 1 counts as Occured. Every other value gives
                    // NotOccured.
                    eventOccurance = regs[0]==1 ? EN50160EventStatus.Occured : EN50160EventStatus.NotOccured;
                    (this.m_serviceValue as CEN50160EventsStatus).EN50160EventsStatus.Add(new CEN50160EventStatus(eventOccurance));
                    // The result is OK only while every read so far has succeeded; a failed
                    // read returns its failure at once.
                    Result = new CmdResultOK(s_dev_name,
                        this.Cfg.ServiceName, this.ServiceValue);

                }
                else
                    return new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                count++;
            }

            // Null when the configured count is 0, because the loop never runs.
            return Result;
        }
    }
}
