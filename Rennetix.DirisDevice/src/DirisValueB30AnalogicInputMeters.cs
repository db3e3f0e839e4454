/*
 * Reads the analog input channels of a B30 module into a list of meters. The constructor takes the
 * availability block length and the channel count from XML attributes, and the channel count also
 * sets MaxMeters. A read first fetches the availability registers. Then, for each channel index,
 * it reads a value block and a 13-register unit block, and keeps only the channels whose mask is
 * set in the second availability word. AssignAvaliblityStartAddressLength exposes the same
 * availability address and length through the AvailablityAddress and AvailablityLength properties.
 */
using log4net;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueB30AnalogicInputMeters : DirisValueAnalogIOMetersB30
    {
        public const string XML_ATTR_OCCURENCE = "Occurences";
        public const string XML_ATTR_ANALOG_AVAIL_ADDR_LEN = "LenOfAvailability";

        /// <summary>
        /// Stays 0 when the attribute is missing, and is set to 0 when parsing fails, because
        /// ushort.TryParse writes 0 on failure.
        /// </summary>
        protected ushort m_LenOfAvailability;
        /// <summary>
        /// This is the number of channel indexes scanned. A value of 0 makes every read return OK
        /// with an empty meter list.
        /// </summary>
        protected ushort m_Occurences;

        /// <summary>
        /// Unit blocks are laid out 13 registers apart from here. For channel 2 the block starts at
        /// 11328 + 2 × 13 = 11354.
        /// </summary>
        const ushort ANALOG_INPUT_UNIT_ADDR = 0x2C40; // 11328
        /// <summary>
        /// This is the index of the unit word inside each 13-register unit block.
        /// </summary>
        const ushort ANALOG_INPUT_UNIT_OFFSET = 6;
        const ushort ANALOG_UNIT_OCCURENCE_OFFSET = 13;
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueB30AnalogicInputMeters));

        public DirisValueB30AnalogicInputMeters(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Replaces whatever service object the base constructor set, so the casts in
            // ReadServiceForced find a CAnalogicMeters.
            this.m_serviceValue = new CAnalogicMeters();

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

                attribut = xml_node_param.Attribute(DirisValueB30AnalogicInputMeters.XML_ATTR_OCCURENCE);
                if (attribut != null)
                {
                    if (!ushort.TryParse(attribut.Value, out m_Occurences))
                    {

                    }
                }

                (this.m_serviceValue as CAnalogicMeters).MaxMeters = m_Occurences;
            }
            else
            {

            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus m_protocol = this.Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mServiceModbusCfg = this.Cfg as ServiceModBusCfg;
            CAnalogicMeters mServicevalueCast = this.m_serviceValue as CAnalogicMeters;

            // The availability block is read before the configuration and availability checks.
            ushort[] regAvail = m_protocol.ReadOperation(m_AnalogInputAvailabilityAddress, m_LenOfAvailability);

            int regAvailLow = 0;
            int regAvailHight = 0;
            // Needs at least two words and at least LenOfAvailability words. Otherwise both words
            // stay 0, and no channel passes the availability test.
            if ((regAvail != null) && (regAvail.Length >= m_LenOfAvailability) && (regAvail.Length > 1))
            {
                regAvailLow = regAvail[0];
                // Only this second word is tested against the per-channel masks.
                regAvailHight = regAvail[1];
            }

            if ((mServiceModbusCfg != null))
            {
                if (this.CheckTheAvailablityOfThisService(this.Cfg, this.Protocol) && (mServicevalueCast != null))
                {
                    // A new list on each read drops meters from earlier reads, including channels
                    // that have since become unavailable.
                    mServicevalueCast.Meters = new List<IAnalogicMeter>();
                    mServicevalueCast.LastUpdateDate = System.DateTime.Now;

                    for (int i = 0; i < m_Occurences; i++)
                    {
                        // Value blocks sit back to back. With StartAddress 100, Len 2 and i = 3
                        // the block starts at 106. The ushort cast wraps any sum above 65535.
                        ushort addr_value = (ushort)(mServiceModbusCfg.StartAddress + (i * mServiceModbusCfg.Len));
                        ushort addr_unit = (ushort)(ANALOG_INPUT_UNIT_ADDR + (i * ANALOG_UNIT_OCCURENCE_OFFSET));

                        //reads concerned data
                        ushort[] regs = m_protocol.ReadOperation(addr_value, mServiceModbusCfg.Len);
                        ushort[] regsUnit = m_protocol.ReadOperation(addr_unit, 13);

                        // The block must come back with exactly Len registers. The value is then
                        // built from its first two registers.
                        if ((regs != null) && (regs.Length == mServiceModbusCfg.Len))
                        {
                            // A channel counts only if every bit of its mask from AVAIL_BIT_VALUES
                            // is set in the second availability word.
                            bool isAvailable = (regAvailHight & AVAIL_BIT_VALUES[i]) == AVAIL_BIT_VALUES[i];

                            if (isAvailable)
                            {
                                // The first two registers of the block are combined into one
                                // value. When the unit block read fails, the unit falls back to
                                // _NC.
                                TwoWordsModBusValue value = new TwoWordsModBusValue(regs[0], regs[1]);

                                (this.m_serviceValue as CAnalogicMeters).Meters.Add(new CAnalogicMeter()
                                {
                                    AbsoluteValue = value.DoubleValue,
                                    Enable = true,
                                    LastUpdateDate = System.DateTime.Now,
                                    Unit = ((regsUnit != null) && (regsUnit.Length == 13)) ? this.GetAnalogicUnit(regsUnit[ANALOG_INPUT_UNIT_OFFSET]) : AnalogicalIOUnit._NC,
                                });
                            }
                        }
                        else
                        {
                            res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.MODBUS_READ_ERROR, string.Format("Unable to read the data"));
                        }
                    }

                    res = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    // Reached when the availability check or the service cast fails. No channel
                    // data is read in that case.
                    res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.DEVICE_NOT_READY, string.Format("Device is not in good configuration, respective module not present"));
                }
            }
            else
            {
                // A configuration that is not a ServiceModBusCfg skips all channel reads.
                res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.MODBUS_READ_ERROR, string.Format("Unable to read the data"));
            }


            return res;
        }

        /// <summary>
        /// Points the availability check at the input availability address, using the length parsed
        /// from XML.
        /// </summary>
        public override void AssignAvaliblityStartAddressLength()
        {
            this.AvailablityAddress = m_AnalogInputAvailabilityAddress;
            this.AvailablityLength = m_LenOfAvailability;
        }
    }
}
