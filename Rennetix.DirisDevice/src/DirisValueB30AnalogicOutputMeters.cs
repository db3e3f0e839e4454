/*
 * Reads the analog output channels of a B30 module into a list of output descriptions. The
 * constructor takes the availability block length and the channel count from XML attributes. A
 * read first fetches the availability registers, then reads one register block per channel index.
 * Channels whose mask is set in the second availability word each yield their type, unit and
 * service ID from fixed positions in that block. AssignAvaliblityStartAddressLength exposes the
 * output availability address and the parsed length.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueB30AnalogicOutputMeters : DirisValueAnalogIOMetersB30
    {
        public const string XML_ATTR_ANALOG_AVAIL_ADDR_LEN = "LenOfAvailability";
        public const string XML_ATTR_OCCURENCE = "Occurences";

        /// <summary>
        /// Stays 0 when the attribute is missing or cannot be parsed.
        /// </summary>
        private ushort m_LenOfAvailability;
        /// <summary>
        /// This is the number of channel indexes scanned. When it is 0, no output descriptions are
        /// built.
        /// </summary>
        private ushort m_Occurences;

        /// <summary>
        /// These are the word positions of the output type and unit inside each channel's register
        /// block.
        /// </summary>
        const ushort ANALOG_OUTPUT_TYPE_OFFSET = 5;
        const ushort ANALOG_OUTPUT_UNIT_OFFSET = 6;
        const ushort ANALOG_OUTPUT_SERVICEID_OFFSET = 13;
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueB30AnalogicOutputMeters));

        public DirisValueB30AnalogicOutputMeters(XElement xml_node_param)
            : base(xml_node_param)
        {
            // This service object is what the type check in ReadServiceForced expects.
            this.m_serviceValue = new CAnalogicOutputs();

            if (xml_node_param != null)
            {
                XAttribute attribut;

                attribut = xml_node_param.Attribute(XML_ATTR_ANALOG_AVAIL_ADDR_LEN);
                if (attribut != null)
                {
                    if (!ushort.TryParse(attribut.Value, out this.m_LenOfAvailability))
                    {

                    }
                }

                attribut = xml_node_param.Attribute(DirisValueB30AnalogicOutputMeters.XML_ATTR_OCCURENCE);
                if (attribut != null)
                {
                    if (!ushort.TryParse(attribut.Value, out m_Occurences))
                    {

                    }
                }
            }
            else
            {

            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus m_protocol = this.Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg m_mServiceModbusCfg = this.Cfg as ServiceModBusCfg;

            ushort[] regAvail = m_protocol.ReadOperation(m_analogOutputAvailabilityAddress, m_LenOfAvailability);

            int regAvailLow = 0;
            int regAvailHight = 0;
            // Unlike the input reader, this only requires two words, whatever LenOfAvailability
            // says. With fewer than two words every channel is treated as unavailable.
            if ((regAvail != null) && (regAvail.Length >= 2))
            {
                regAvailLow = regAvail[0];
                regAvailHight = regAvail[1];
            }

            // A non-Modbus configuration or a wrong service type gives DEVICE_NOT_READY, not a
            // read error.
            if ((m_mServiceModbusCfg != null) && (m_serviceValue is CAnalogicOutputs))
            {
                if (this.CheckTheAvailablityOfThisService(this.Cfg, this.Protocol))
                {
                    (m_serviceValue as CAnalogicOutputs).OutputMeters = new List<IAnalogicOutput>();

                    for (int i = 0; i < m_Occurences; i++)
                    {
                        // Blocks are Len registers apart. With StartAddress 500, Len 20 and i = 1
                        // the block starts at 520.
                        ushort addr = (ushort)(m_mServiceModbusCfg.StartAddress + (i * m_mServiceModbusCfg.Len));
                        ushort[] regs = m_protocol.ReadOperation(addr, m_mServiceModbusCfg.Len);

                        // A block of exactly Len registers is accepted. Index 14 is read below, so
                        // Len must be at least 15.
                        if ((regs != null) && (regs.Length == m_mServiceModbusCfg.Len))
                        {
                            bool isAvailable = (regAvailHight & AVAIL_BIT_VALUES[i]) == AVAIL_BIT_VALUES[i];

                            if (isAvailable)
                            {
                                // The service ID comes from words 13 and 14 of the channel block.
                                TwoWordsModBusValue value = new TwoWordsModBusValue(regs[13], regs[14]);

                                AnalogicalOutputType type = AnalogicalOutputType.NC;
                                // The NC defaults above are replaced at once by the decoded type
                                // and unit words.
                                type = GetAnalogicType(regs[ANALOG_OUTPUT_TYPE_OFFSET]);

                                AnalogicalIOUnit unit = AnalogicalIOUnit._NC;
                                unit = GetAnalogicUnit(regs[ANALOG_OUTPUT_UNIT_OFFSET]);

                                (m_serviceValue as CAnalogicOutputs).OutputMeters.Add(new CAnalogicOutput()
                                {
                                    Unit = unit,
                                    Type = type,
                                    SeviceId = value.UIntValue == uint.MaxValue ? 0 : value.UIntValue
                                    
                                   
                                });
                            }
                        }
                        else
                        {
                            // Reports a read error for a block that does not come back with
                            // exactly Len registers.
                            res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.MODBUS_READ_ERROR, string.Format("Unable to read the data"));
                        }
                    }

                    res = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    // Reached when the availability check fails. No channel blocks are read in
                    // that case.
                    res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.DEVICE_NOT_READY, string.Format("Device is not in good configuration, respective module not present"));
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.DEVICE_NOT_READY, string.Format("Device is not in good configuration, respective module not present"));
            }

            return res;
        }

        /// <summary>
        /// Points the availability check at the output availability address, using the length
        /// parsed from XML.
        /// </summary>
        public override void AssignAvaliblityStartAddressLength()
        {
            this.AvailablityAddress = m_analogOutputAvailabilityAddress;
            this.AvailablityLength = m_LenOfAvailability;
        }
    }
}
